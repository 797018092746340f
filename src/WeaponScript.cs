/*
 * Holds a damage amount and, on Fire, plays shotAudio once through the object's AudioSource.
 */
using UnityEngine;

public class WeaponScript : MonoBehaviour
{
    public int damage;
    public AudioClip shotAudio;

    public void Fire()
    {
        GetComponent<AudioSource>().PlayOneShot(shotAudio);
    }
}
