using UnityEngine;

/// <summary>
/// The winner's effect. Each child holds a particle system that plays when it is activated, so
/// calling the effect again restarts it.
/// </summary>
public class Game_ParticleEffect : MonoBehaviour
{
    public void CallParticleSystem()
    {
        gameObject.SetActive(true);

        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
            transform.GetChild(i).gameObject.SetActive(true);
        }
    }
}
