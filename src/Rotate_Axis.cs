/*
 * Turns the object every physics step by x, y and z degrees per second about its own axes.
 */
using UnityEngine;

public class Rotate_Axis : MonoBehaviour {
    public float x;
    public float y;
    public float z;

    void Start()
    {

    }

    void FixedUpdate() {
        transform.Rotate( x * Time.deltaTime, y * Time.deltaTime, z * Time.deltaTime);
    }
}
