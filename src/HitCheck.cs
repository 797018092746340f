/*
 * Deals damage to a vTopDownController whose object carries a listed tag, but only when this
 * trigger is one of two named forearm bones, the linked EnemyAI is mid-attack and the target still
 * has health above zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class HitCheck : MonoBehaviour
{
    public EnemyAI eai;

    public List<string> HitObjectTags;
    
    public int damage;
    private Damage dmg;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnTriggerEnter(Collider col)
    {
        if (HitObjectTags.Contains(col.gameObject.tag))
        {
            if (this.gameObject.name == "mixamorig:RightForeArm" || this.gameObject.name=="mixamorig:LeftForeArm")
            {
                if (eai && eai.hitting && col.GetComponent<Invector.CharacterController.vTopDownController>().currentHealth>0)
                {
                    col.GetComponent<Invector.CharacterController.vTopDownController>().CustomDamage(damage);
                    // Clearing the flag limits each attack to a single hit.
                    eai.hitting = false;

                }
            }

        }

    }
}
