/*
 * Builds a size-by-size grid of cube tiles one unit apart under this object. It shades each cube
 * by Perlin noise of its x and z position divided by scale, so a smaller scale gives a finer
 * pattern.
 */
using UnityEngine;

public class PerlinFloor : MonoBehaviour
{
    public int size;
    [Range(0.11f,6)]
    public float scale;
    public GameObject cube;
    public bool move;
    private Vector3 bang = Vector3.zero;
    #region UnityMethods
    // Start is called before the first frame update
    void Start()
    {
        for(int i=0; i<size;++i){
            for(int j=0; j<size;++j){
                GameObject go = Instantiate(cube,new Vector3(i,0,j),Quaternion.identity);
                go.transform.SetParent(transform);
            }
        }
        // This loop must follow spawning because it walks the child list. Noise near 0 to 1 sets
        // all four colour channels, alpha included.
        foreach(Transform t in transform){
            float height = Mathf.PerlinNoise(t.transform.position.x/scale, t.transform.position.z/scale);
            t.GetComponent<Renderer>().material.color = new Color(height,height,height,height);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
    #endregion
}
