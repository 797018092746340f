using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// A captive or the partner: panics while aimed at, and runs to its safe point once aimed at for long enough.
/// </summary>
public class NPCScript : MonoBehaviour
{
    public bool canBeTargeted = true;
    public Transform safePoint;

    public void StartPanicAfraid()
    {
        GetComponent<Animator>().Play("Afraid");
    }

    public void OutOfAim()
    {
        GetComponent<Animator>().Play("Idle");
    }

    public void RunToSafePoint()
    {
        canBeTargeted = false;
        GetComponent<AICharacterControl>().target = safePoint;
    }

    public void GetHit(int damage, bool byPlayer)
    {
        GetComponent<HealthManager>().health -= damage;
    }
}
