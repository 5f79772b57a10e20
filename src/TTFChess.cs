/*
 * Slides target along x from startX to endX at moveSpeed units per second, keeping its y, then
 * stops.
 */
using UnityEngine;

public class TTFChess : MonoBehaviour
{
    public RectTransform target;

    public float startX;
  
    public float endX;

    public float moveSpeed;

    private float currentX;

    private bool isMoving = false;

 
    void Start()
    {
        if (target == null) return;

        target.anchoredPosition = new Vector2(startX, target.anchoredPosition.y);

        isMoving = true;

    }

    void Update()
    {
        if (!isMoving) return;
 
        // MoveTowards never goes past endX, so the exact equality test below is reached.
        currentX = Mathf.MoveTowards(target.anchoredPosition.x, endX, moveSpeed * Time.deltaTime);

 
        target.anchoredPosition = new Vector2(currentX, target.anchoredPosition.y);

 
        if (currentX == endX)
        {
            isMoving = false;
        }
    }
}
