using UnityEngine;

public class EnemyAI : MonoBehaviour
{
    /// <summary>
    /// Set while an attack swings; HitCheck clears it after one hit.
    /// </summary>
    public bool hitting;

    /// <summary>
    /// Takes the damage off HealthManager; the hit that brings health to 0 counts the kill once.
    /// </summary>
    public void GetHit(int damage, bool byPlayer)
    {
        HealthManager hm = GetComponent<HealthManager>();
        if (hm.health > 0)
        {
            hm.health -= damage;
            if (hm.health <= 0)
            {
                GameObject.Find("GameManager").GetComponent<GameManager>().EnemyKilled();
            }
        }
    }
}
