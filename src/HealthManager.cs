using UnityEngine;

public class HealthManager : MonoBehaviour
{
    public int maxHealth;
    public int health;
    // Start is called before the first frame update
    void Start()
    {
        // Whatever health is set in the inspector becomes the maximum.
        maxHealth = health;
    }
}
