/*
 * Checks the scene from Program.Scene by feeding it input and frames, then reading the floor, the
 * balls, the bomb and the end of a round. xUnit makes a new GameTests for each test, so the
 * constructor reloads scene 0 with cleared axes and runs one frame so every Start has run. Game
 * and Tiles look objects up by name on each use, so they follow a reload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static UnityEngine.GameObject;

public class GameTests
{
    static PlayerActions Game => Find("GameManager").GetComponent<PlayerActions>();
    static List<Transform> Tiles => Find("Floor").transform.children;

    public GameTests()
    {
        SceneManager.scenes = new() { Program.Scene };
        Input.axes.Clear();
        SceneManager.LoadScene(0);
        Run(1);
    }

    static void Run(int frames)
    {
        for (int i = 0; i < frames; i++) SceneManager.RunFrame();
    }

    [Fact]
    public void FloorIsAGridShadedByPerlinNoise()
    {
        // Since x * 25 + z must run 0..624 in order, there is one tile per cell of the 25 by 25
        // grid, added x by x.
        Assert.Equal(Enumerable.Range(0, 625), Tiles.Select(t => (int)t.position.x * 25 + (int)t.position.z));
        Assert.All(Tiles, t => Assert.Equal(Mathf.PerlinNoise(t.position.x / 4.7f, t.position.z / 4.7f), t.GetComponent<Renderer>().material.color.r));
    }

    [Fact]
    public void NothingMovesUntilStartThenEachBallFollowsItsAxesUntilRestart()
    {
        Input.axes["Horizontal1"] = Input.axes["Vertical2"] = 1;
        Run(30);
        Assert.Equal((true, Vector3.zero, Vector3.zero), (Game.panelInit.activeSelf, Game.rb1.velocity, Game.rb2.velocity));
        Game.InitGame();
        Run(30);
        var (one, two) = (Game.rb1.velocity, Game.rb2.velocity);
        Assert.True(!Game.panelInit.activeSelf && one.x > 0 && one.z == 0 && two.x == 0 && two.z > 0);
        Game.RestartGame();
        Run(1);
        Assert.Equal((0f, true, 625), (Time.timeScale, Game.panelInit.activeSelf, Tiles.Count));
    }

    [Fact]
    public void BombLiftsTheTilesNearItOnceAndTheySpringBack()
    {
        Run(20);
        Game.InitGame();
        Find("Bomb").transform.position = new Vector3(-9, 0, -9);
        Input.keyDown = KeyCode.B;
        Run(10);
        var bomb = Find("Bomb").transform.position;
        // Distance is the larger of the x and z gaps, so 0 is the tile under the bomb and 1 its
        // eight neighbours.
        float Distance(Transform t) => MathF.Max(MathF.Abs(t.position.x - bomb.x), MathF.Abs(t.position.z - bomb.z));
        Assert.Contains(Tiles, t => Distance(t) == 0);
        Assert.All(Tiles.Where(t => Distance(t) <= 1), t => Assert.True(t.position.y > 0));
        Assert.All(Tiles.Where(t => Distance(t) >= 6), t => Assert.Equal(0, t.position.y));
        // 50 * 5 / 60 ≈ 4.17 is the speed that one AddForce of 250 gives in the stub at a
        // timeScale of 1.
        Assert.All(Tiles, t => Assert.True(t.GetComponent<Rigidbody>().velocity.y <= 50 * 5 / 60f));
        var far = Tiles.OrderBy(Distance).Last();
        far.position.y = 0.04f; // within heightThreshold 0.05: no pull
        Find("Bomb").SetActive(false);
        Run(300);
        Assert.Equal(0.04f, far.position.y);
        Assert.All(Tiles, t => Assert.InRange(t.position.y, -0.1f, 0.1f));
    }

    [Fact]
    public void BallOnGroundEndsTheRoundForTheOtherPlayer()
    {
        // The name "Ball" is neither player's, so that round must not end.
        foreach (var (name, text) in new[] { ("Player1", "Player 2 Wins"), ("Player2", "Player 1 Wins"), ("Ball", null) })
        {
            SceneManager.LoadScene(0);
            Run(1);
            var ball = (name == "Player2" ? Game.rb2 : Game.rb1).gameObject;
            ball.name = name;
            // At x -3 the ball is off the floor, so it drops toward the ground slab.
            ball.transform.position = new Vector3(-3, 1, 12);
            Game.InitGame();
            // At a timeScale of 1, 120 frames are two seconds of stub time.
            Run(120);
            Assert.Equal((text != null, text), (Game.panelEnd.activeSelf, Find("Text").GetComponent<UnityEngine.UI.Text>().text));
        }
    }
}
