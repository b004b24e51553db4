/*
 * When the attached particle system stops, returns this object to FishBoomPool and ignores any
 * exception the despawn throws.
 */
using PathologicalGames;
using UnityEngine;

/// <summary>
/// 控制光效挂点的回收
/// </summary>
public class ParticleControl : MonoBehaviour
{

    public SpawnPool FishBoomPool;
    public void OnParticleSystemStopped()
    {
        try
        {
            FishBoomPool.Despawn(transform);
        }
        catch (System.Exception)
        {
        }
       
    }
}
