// Stand-in for the Invector third-person character controller (a paid asset that is not here): the motor's
// time scale, the top-down controller's health, input flag, damage and the special-move animations.
using UnityEngine;

namespace Invector
{
    public class vThirdPersonMotor : MonoBehaviour
    {
        public float timeScale = 1;
    }
}

namespace Invector.CharacterController
{
    public class vTopDownController : vThirdPersonMotor
    {
        public float currentHealth = 100;
        public bool receiveLeftStickInput = true;

        public void CustomDamage(int damage)
        {
            currentHealth -= damage;
        }

        public void SetKnockoutStart()
        {
            CrossFade("KnockOutAnim1");
        }

        public void SetKnockoutEnd()
        {
            CrossFade("Free Movement");
        }

        public void SetCounterKnockoutStart()
        {
            CrossFade("CounterKnockOutAnim1");
        }

        public void SetCounterKnockoutEnd()
        {
            CrossFade("Free Movement");
        }

        public void SetCounterKnockout2Start()
        {
            CrossFade("CounterKnockOut2Anim1");
        }

        public void SetCounterKnockout2End()
        {
            CrossFade("Free Movement");
        }

        public void SetDanceAttackStart()
        {
            CrossFade("DanceAttack");
        }

        public void SetDanceAttackEnd()
        {
            CrossFade("Free Movement");
        }

        void CrossFade(string state)
        {
            GetComponent<Animator>().CrossFade(state, 0.1f);
        }
    }
}

/// <summary>
/// Invector's damage record; HitCheck only declares a field of it.
/// </summary>
public class Damage
{
}
