// Stand-in for Unity's Standard Assets third-person AI character (not here): AICharacterControl steers its
// NavMeshAgent to its target; ThirdPersonCharacter holds nothing.
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class AICharacterControl : MonoBehaviour
    {
        public Transform target;

        void Update()
        {
            if (target)
            {
                GetComponent<NavMeshAgent>().SetDestination(target.position);
            }
        }
    }

    public class ThirdPersonCharacter : MonoBehaviour
    {
    }
}
