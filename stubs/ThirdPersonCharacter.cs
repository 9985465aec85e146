// Stand-in for Unity Standard Assets' third-person character: only how far forward the joystick
// moves the mechanic, which the host sets.
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class ThirdPersonCharacter : MonoBehaviour
    {
        public float m_ForwardAmount;
    }
}
