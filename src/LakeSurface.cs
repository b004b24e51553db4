using UnityEngine;

/// <summary>
/// Has only empty handlers, including the particle collision callback.
/// </summary>
public class LakeSurface : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
     
    }

    private void OnParticleCollision(GameObject other)
    {
    }
    // Update is called once per frame
    void Update()
    {

    }
}
