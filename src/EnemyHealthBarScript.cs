/*
 * Shrinks this bar's x scale to the share of health left on the HealthManager two parents up,
 * turns it toward the main camera each physics step, and destroys it once health reaches zero.
 */
using UnityEngine;

public class EnemyHealthBarScript : MonoBehaviour
{
    public GameObject mainCam;

    public int maxHealth;
    public int health;

    public Transform myTransform;
    public HealthManager hm;
    public Vector3 barScale;
    // Start is called before the first frame update
    void Start()
    {
        myTransform = GetComponent<Transform>();
        hm = transform.parent.parent.GetComponent<HealthManager>();
        maxHealth = hm.health;
        health=hm.health;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (health > 0)
        {
            if (!mainCam)
            {
                mainCam = GameObject.FindGameObjectWithTag("MainCamera");
            }

            health = hm.health;

            // The float cast keeps the division fractional, so 30 of 120 health gives an x scale
            // of 0.25 rather than 0.
            barScale = new Vector3((float)health / maxHealth, 1, 1);
            myTransform.localScale = barScale;

            myTransform.LookAt(mainCam.transform);

        }
        else
        {
            Destroy(gameObject);
        }
    }
}
