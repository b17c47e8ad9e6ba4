/*
 * Makes a floor tile spring back toward minHeight. When its y is off by more than heightThreshold,
 * Update pushes it with a force proportional to the gap. RaiseFloor adds an upward acceleration of
 * explotionForce times five times the force it is given.
 */
using UnityEngine;

public class Tile : MonoBehaviour
{
    private Rigidbody rb;

    /*RaiseFloor*/

    public float minHeight;
    public float accelForce = 1;
    public float explotionForce = 1;
    public float heightThreshold = 1;

    #region UnityMethods
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        if(Mathf.Abs(Seek()) >heightThreshold){
            rb.AddForce(Vector3.up*Seek()*accelForce*Time.deltaTime);
        }
    }
    #endregion
    #region GenericMethods
    private float Seek(){
        return minHeight - transform.position.y;
    }

    public void RaiseFloor(float force){
        rb.AddForce(Vector3.up*explotionForce*(force*5),ForceMode.Acceleration);
    }

    #endregion

    
}
