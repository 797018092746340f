using UnityEngine;

/// <summary>
/// Moves and spins this object each frame by rates given per second.
/// </summary>
public class MoveMe : MonoBehaviour
{
    public bool translate;
    public Vector3 translation;

    public bool rotate;
    public Vector3 rotation;

    public float direction = 1f;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Only runs at exactly normal time scale, so pausing or slow motion freezes the motion.
        if(translate && Time.timeScale == 1)
        {
            // Only the z movement is scaled by direction; x and y ignore it.
            transform.Translate(translation.x * Time.deltaTime, translation.y * Time.deltaTime, translation.z * direction * Time.deltaTime);
        }

        if (rotate && Time.timeScale == 1)
        {
            transform.Rotate(rotation.x * Time.deltaTime, rotation.y * Time.deltaTime, rotation.z * Time.deltaTime);
        }

    }
}
