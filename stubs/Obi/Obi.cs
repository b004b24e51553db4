// Stand-in for Obi Rope (Obi): the rope and its length cursor, no simulation (nothing reads the length).
using UnityEngine;

namespace Obi
{
    public class ObiRope : MonoBehaviour
    {
    }

    public class ObiRopeCursor : MonoBehaviour
    {
        public void ChangeLength(float newLength)
        {
        }
    }
}
