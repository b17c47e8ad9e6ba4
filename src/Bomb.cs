/*
 * Every timer expiry, or on a press of B, the bomb jumps to a random grid spot and sends out a
 * shockwave that lifts floor tiles. Update starts BoomSequence, which moves the bomb and sets the
 * next delay first. It then grows a sphere by boomSpeed each frame and lifts each floor tile once
 * through Tile.RaiseFloor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Bomb : MonoBehaviour
{
    private bool booming;
    public float boomRadius;
    public float boomRadiusBackup;
    public float boomSpeed;
    public SphereCollider sphereCollider;
    public UnityEvent onActivate;
    
    /*Timer*/
    private float timer;
    private float minTimer = 1;
    private float maxTimer = 2;
    #region UnityMethods
    // Start is called before the first frame update
    void Start()
    {
        sphereCollider = GetComponent<SphereCollider>();
        boomRadiusBackup = sphereCollider.radius;
    }

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;
        // The timer starts at zero, so the first boom fires on the first frame. The booming flag
        // blocks a second coroutine while one runs.
        if(!booming && (timer<=0 || Input.GetKeyDown(KeyCode.B))){
            StartCoroutine(BoomSequence());
        }
        
    }
    #endregion
    #region GenericMethods
    IEnumerator BoomSequence(){

        GenerateNewPosition();
        GenerateTime();
        booming = true;
        float expRadius = 1;
        List<Collider> knownColliders = new List<Collider>();
        while(expRadius<boomRadius){
            Collider[] colliders = Physics.OverlapSphere(transform.position,expRadius);

            foreach (Collider col in colliders)
            {
                if(col.tag == "Floor"  && !knownColliders.Contains(col)){
                    knownColliders.Add(col);
                    // The upper bound is the uncovered fraction of the radius, doubled and clamped
                    // to 1. With boomRadius 10, tiles reached at radius 1 get 0.1 to 1, and at
                    // radius 9 only 0.1 to 0.2.
                    col.GetComponent<Tile>().RaiseFloor(Random.Range(0.1f,Mathf.InverseLerp(0f,0.5f,(boomRadius-expRadius)/boomRadius)));
                }
            }
            expRadius += boomSpeed;
            yield return null;
        }
        expRadius = boomRadiusBackup;
        booming = false; 
        yield return null; 
    }

    void GenerateTime(){
        Debug.Log("Y yo estoy aquí");
        timer = Random.Range(minTimer,maxTimer);
    }
    void GenerateNewPosition(){
        Vector3 randomPosition = Vector3.zero;
        // The integer overload excludes its maximum, so x and z land on whole numbers from 0 to
        // 24.
        randomPosition.x = Random.Range(0,25);
        randomPosition.z = Random.Range(0,25);
        transform.position = randomPosition;
    }

    #endregion
}
