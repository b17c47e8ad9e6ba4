// The start, doing the Unity editor's part.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static GlobalVariables;
using static UnityEngine.GameObject;

// Registers Scene as build index 0; LoadScene clears the object list and runs it, so every object
// exists before the first frame.
SceneManager.scenes.Add(Scene);
SceneManager.LoadScene(0);
// The first pass acts as if "1 restart" was typed; each later line is a frame count and then
// words, and end of input, where ReadLine gives null, stops the loop.
for (var words = new[] { "1", "restart" }; words != null; words = Console.ReadLine()?.Split(' '))
{
    var game = Find("GameManager").GetComponent<PlayerActions>();
    foreach (var word in words.Skip(1))
        if (word == "B") Input.keyDown = KeyCode.B;
        else if (word == "start") game.InitGame();
        else if (word == "restart") game.RestartGame();
        else if (word.Split('=') is [var axis, var value]) Input.axes[axis] = float.Parse(value);
    // Words act before any frame runs, so "30 start" starts the game and then runs 30 frames; a
    // first word that is not a number leaves i at 0 and runs none.
    for (int.TryParse(words[0], out int i); i > 0; i--) SceneManager.RunFrame();
    var tiles = Find("Floor").transform.children;
    Console.WriteLine($"start panel {Find("StartPanel") != null}, end panel {Find("EndPanel") != null}: {Find("Text").GetComponent<Text>().text}\n"
        + $"bomb {Find("Bomb").transform.position}, balls {Find("Player1").transform.position} {Find("Player2").transform.position}\n"
        + $"{tiles.Count} tiles, height {tiles.Min(t => t.position.y):0.00} to {tiles.Max(t => t.position.y):0.00}");
    // The map is drawn only on a restart, with rows from z 24 down to 0; red 0..1 times 9.99 picks
    // one of ten shades, so red 0.5 gives 4.995, index 4, '='.
    for (int z = 24; words.Contains("restart") && z >= 0; z--)
        Console.WriteLine(string.Concat(tiles.Where(t => t.position.z == z).Select(t => " .:-=+*#%@"[(int)(t.GetComponent<Renderer>().material.color.r * 9.99f)])));
}

public partial class Program
{
    public static void Scene()
    {
        var cube = new GameObject("Cube") { tag = TAGFLOOR };
        // Out of the object list, the cube is never seen by Find, by frames or by physics.
        SceneManager.objects.Remove(cube); // a prefab
        cube.AddComponent<BoxCollider>();
        cube.AddComponent<Renderer>();
        // The body floats without gravity, and drag 2 keeps 1 - 2/60 ≈ 0.967 of its speed each
        // stub frame.
        var body = cube.AddComponent<Rigidbody>();
        (body.useGravity, body.drag) = (false, 2);
        var tile = cube.AddComponent<Tile>();
        (tile.accelForce, tile.explotionForce, tile.heightThreshold) = (300, 50, 0.05f);
        var floor = new GameObject("Floor").AddComponent<PerlinFloor>();
        (floor.size, floor.scale, floor.cube) = (25, 4.7f, cube);
        var bomb = new GameObject("Bomb").AddComponent<Bomb>();
        bomb.gameObject.AddComponent<SphereCollider>();
        (bomb.boomRadius, bomb.boomSpeed) = (5, 0.5f);
        var controls = new GameObject("Ground").AddComponent<Controls>();
        controls.transform.position = new Vector3(12, -5, 12);
        // The 99-wide slab sits under the floor with its top at y -4.5, so a ball that leaves the
        // floor falls onto it.
        controls.gameObject.AddComponent<BoxCollider>().size = new Vector3(99, 1, 99);
        (controls.panelEnd, controls.bangText) = (new GameObject("EndPanel"), new GameObject("Text").AddComponent<Text>());
        var game = new GameObject("GameManager").AddComponent<PlayerActions>();
        (game.rb1, game.rb2, game.panelInit, game.panelEnd) = (Ball(1), Ball(2), new GameObject("StartPanel"), controls.panelEnd);
    }

    static Rigidbody Ball(int player)
    {
        var ball = new GameObject(TAGPLAYER + player) { tag = TAGPLAYER };
        // Player 1 starts at x 8 and player 2 at x 16, both at z 12 and y 1.
        ball.transform.position = new Vector3(player * 8, 1, 12);
        ball.AddComponent<SphereCollider>();
        return ball.AddComponent<Rigidbody>();
    }
}
