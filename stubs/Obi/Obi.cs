// Stand-in for Obi Rope (Obi): the rope and its length cursor, no simulation.
using UnityEngine;

namespace Obi
{
    public class ObiRope : MonoBehaviour
    {
    }

    public class ObiRopeCursor : MonoBehaviour
    {
        public float length;

        public void ChangeLength(float newLength)
        {
            length = newLength;
        }
    }
}
