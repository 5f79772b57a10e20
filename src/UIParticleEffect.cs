/*
 * Launches pooled UI particles round-robin from this object's children. Start builds the spawning
 * coroutine and keeps a handle to it, which StopParticles later uses to stop it. The coroutine
 * advances one child per frame, waits until that child's UIParticleMovement reports it is
 * available, then starts its journey. StopParticles needs Start to have run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIParticleEffect : MonoBehaviour
{
    [SerializeField] private float spawnRate = 10;
    [SerializeField] private Color StartingColor;
    [SerializeField] private Color EndingColor;

    private int particleCount = -1;
    private float timeBetweenSpawning;
    private WaitForSeconds spawnDelay;
    public int counter;

    private IEnumerator spawnParticlesCoroutine;
    // Start is called before the first frame update
    public void Start()
    {
        // Float division; the default rate of 10 gives 0.1 seconds.
        timeBetweenSpawning = 1 / spawnRate;   

        spawnDelay = new WaitForSeconds(timeBetweenSpawning);
        spawnParticlesCoroutine = SpawnParticles_coroutine();
        StartCoroutine(spawnParticlesCoroutine);
    }

    public IEnumerator SpawnParticles_coroutine()
    {
        // The child count is read once, so children added later are never launched, and at least
        // one child with UIParticleMovement is needed.
        particleCount = transform.childCount;

        counter = -1;
        InstantiateParticles();

        while (true)
        {
            counter++;
            // Wraps the index: with 3 children counter runs 0, 1, 2, 0, …
            if (counter == particleCount)
            {
                counter = 0;
            }


            yield return null;
            while (!transform.GetChild(counter).GetComponent<UIParticleMovement>().available)
            {
                yield return null;
            }

            // A null texture keeps whatever texture the particle's image already has.
            transform.GetChild(counter).GetComponent<UIParticleMovement>().BeginJourney(StartingColor, EndingColor, null);
        }
    }

    private void InstantiateParticles()
    {
        
    }



    public void StopParticles()
    {
        StopCoroutine(spawnParticlesCoroutine);

        // Cancels only the first particleCount children, the count read when the coroutine
        // started.
        for(int x = 0; x < particleCount; x++)
        {
            transform.GetChild(x).GetComponent<UIParticleMovement>().CancelMovement();
        }
    }

}
