/*
 * Animates one pooled UI particle. BeginJourney picks a lifetime, starts fade, scale and colour
 * tweens, and calls Move. Move chains random hops until their summed time reaches the lifetime. It
 * then makes one short last hop ending in CancelMovement, which frees the particle for reuse
 * through the available flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIParticleMovement : MonoBehaviour
{
    public bool available = true;
    private float LifeTime;
    private float duration;

    public bool ResetLocation;

    private RawImage particleImage;

    public void Awake()
    {
        particleImage = gameObject.GetComponent<RawImage>();
    }

    public void BeginJourney(Color _startingColor, Color _endingColor, Texture _texture )
    {

        // Integer overload with an exclusive upper bound, so the lifetime is a whole number from 6
        // to 15 seconds.
        LifeTime = Random.Range(6, 16);
        available = false;
        duration = 0;

        if(_texture != null)
        {
            particleImage.texture = _texture;
        }

        LeanTween.alpha(transform as RectTransform, Random.Range(0.1f, 1f), LifeTime);
        LeanTween.scale(gameObject, Vector3.one * Random.Range(0.4f, 0.9f), LifeTime);
        LeanTween.color(transform as RectTransform, _endingColor, LifeTime);

        Move();

    }

    public void Move()
    {
        // Example: a lifetime of 10 and hops of 5 and 5 reach duration 10, so the third call makes
        // the short final hop.
        if(duration >= LifeTime)
        {
            float _time = Random.Range(0.4f, 1f);
            LeanTween.move(gameObject, new Vector2(Random.Range(-15, 15), Random.Range(-5, 5)) + (Vector2)transform.position , _time).setOnComplete(CancelMovement);
            return;
        }

        float hopTime = Random.Range(4f, 6f);
        // Offsets are integers, with x in -130..129 and y in -30..29, added to the world position;
        // on completion Move runs again.
        LeanTween.move(gameObject, new Vector2(Random.Range(-130, 130), Random.Range(-30, 30)) + (Vector2)transform.position , hopTime).setOnComplete(Move); 
        duration += hopTime;

    }

    public void CancelMovement()
    {
        // Cancels every LeanTween on this object, including the alpha, scale and colour tweens
        // still running.
        LeanTween.cancel(gameObject);
        if (ResetLocation)
        {
            (transform as RectTransform).anchoredPosition = Vector2.zero;
        }

        available = true;
    }
}
