/*
 * An empty abstract MonoBehaviour base class with no members of its own.
 */
using UnityEngine;

public abstract class GetOjbectBace : MonoBehaviour
{
}
