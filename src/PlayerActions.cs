/*
 * Handles movement for two rigidbody players and the start and restart flow. Start freezes time
 * and shows the start panel until InitGame resumes it. Each frame, each player's axis pair becomes
 * a horizontal force, and RestartGame reloads scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerActions : MonoBehaviour
{
    public Rigidbody rb1;
    public Rigidbody rb2;
    public GameObject panelInit;
    public GameObject panelEnd;
    private float speed = 250;
    private GameObject [] players = new GameObject[2];
    #region UnityMethods
    void Start()
    {
        Time.timeScale = 0;
        panelInit.SetActive(true);
        panelEnd.SetActive(false);
        players[0] = GameObject.Find("Player1");
        players[1] = GameObject.Find("Player2");
    }

    // Update is called once per frame
    void Update()
    {
        
        // The forces scale with deltaTime, which is zero while timeScale is 0, so players cannot
        // move before InitGame.
        rb1.AddForce(MovePlayer1());
        rb2.AddForce(MovePlayer2());
        
    }
    #endregion
    #region GenericMethods
    Vector3 MovePlayer1(){
        Vector3 direction = Vector3.zero; 
        // Axis input from -1 to 1 is multiplied by speed 250 and deltaTime, so at 60 fps a full
        // push gives about 4.2 on x.
        direction.x = Input.GetAxis("Horizontal1")*speed*Time.deltaTime;
        direction.z = Input.GetAxis("Vertical1")*speed*Time.deltaTime;
        return direction;
    }

    Vector3 MovePlayer2(){
        Vector3 direction = Vector3.zero; 
        direction.x = Input.GetAxis("Horizontal2")*speed*Time.deltaTime;
        direction.z = Input.GetAxis("Vertical2")*speed*Time.deltaTime;
        return direction;
    }
    public void InitGame(){
        Time.timeScale = 1;
        panelInit.SetActive(false);
    }

    public void RestartGame(){
        SceneManager.LoadScene(0);
    }
    #endregion
}
