/*
 * Spawns a copy of the coin particle prefab at a position, parented under Root, and plays it.
 */
using UnityEngine;

public class SceneEffects : SceneSingleton<SceneEffects>
{
    [SerializeField] private ParticleSystem coinParticlePfb;

    public void PlayCoin(Vector3 position)
    {
        Instantiate(coinParticlePfb, position, Quaternion.identity, Root.transform).Play();
    }
}
