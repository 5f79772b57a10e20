/*
 * Leaves a trail of pooled image particles behind mouse movement. SpawnParticle takes the last
 * object from storedParticles and places it at this object's position with a random texture. It
 * drifts the particle with the mouse axes while shrinking and fading it over lifeTime, then
 * returns it to the pool. FixedUpdate starts a spawn when the mouse moved more than 16 pixels
 * since the previous fixed step; SpawnByMovement checks every frame with a 10 pixel threshold.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.TextCore;

#region Old_Scenes

public class ParticleEmiterByMouseUI : MonoBehaviour
{
    public List<GameObject> storedParticles = new List<GameObject>();
    public Texture[] ListOfTextures;

    public float lifeTime = 1f;
    Vector2 LastMousePosition;
    public void Start()
    {
        LastMousePosition = Input.mousePosition;
    }
    public IEnumerator SpawnParticle()
    {
        // An empty pool spawns nothing, so the pool size caps how many particles are visible at
        // once.
        if (storedParticles.Count > 0)
        {
            GameObject newParticle = storedParticles[storedParticles.Count - 1];
            storedParticles.RemoveAt(storedParticles.Count - 1);
            newParticle.transform.position = transform.position;
            newParticle.transform.localScale = Vector3.one;
            // The alpha is reset at once because the particle's previous use faded it to 0.
            LeanTween.alpha(newParticle, 1f, 0);
            RectTransform myRect = newParticle.transform as RectTransform;

            newParticle.GetComponent<RawImage>().texture = ListOfTextures[Random.Range(0, ListOfTextures.Length)];

            // A Mouse Y axis value of 0.5 moves the particle 70 units down in either direction
            // because of Abs, while X follows the axis sign.
            LeanTween.moveY(myRect, myRect.anchoredPosition.y - 70 * 2 * Mathf.Abs(Input.GetAxis("Mouse Y")), 0.4f);
            LeanTween.moveX(myRect, myRect.anchoredPosition.x + 70 * 2 * Input.GetAxis("Mouse X"), 0.4f);
            LeanTween.scale(myRect, Vector3.zero, lifeTime);
            LeanTween.alpha(newParticle, 0f, lifeTime);
            yield return new WaitForSeconds(lifeTime);
            storedParticles.Add(newParticle);
        }
    }

    public IEnumerator SpawnByMovement()
    {


        while (true)
        {
            if (Vector2.Distance(LastMousePosition, Input.mousePosition) > 10f)
            {
                StartCoroutine(SpawnParticle());
                LastMousePosition = Input.mousePosition;
            }
                
            yield return null;
        }
    }

    public void FixedUpdate()
    {
        if (Vector2.Distance(LastMousePosition, Input.mousePosition) > 16f)
            StartCoroutine(SpawnParticle());

        LastMousePosition = Input.mousePosition;
    }
}
#endregion
