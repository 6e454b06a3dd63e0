/*
 * Turns a completed touch gesture at indexFinger into UpSwipe, LeftSwipe or RightSwipe messages
 * sent to this GameObject. The start point is stored on Began and compared with the end point on
 * Ended. Gestures of 100 pixels or less and downward gestures send nothing.
 */
using UnityEngine;

public class Swype : MonoBehaviour
{
    Vector2 firstPressPos;
    Vector2 secondPressPos;
    Vector2 currentSwipe;
    public int swype = 0;
    public int indexFinger = 0;
    public Vector2 corner1;
    public Vector2 corner2;


    void Update()
    {
        if (Input.touches.Length > indexFinger)
        {
            Touch t = Input.GetTouch(indexFinger);
            if (t.phase == TouchPhase.Began)
            {
                firstPressPos = new Vector2(t.position.x, t.position.y);

            }
            if (t.phase == TouchPhase.Ended)
            {
                secondPressPos = new Vector2(t.position.x, t.position.y);
                // The Vector3 is converted back to Vector2, so z is dropped.
                currentSwipe = new Vector3(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
                float lenghtSwipe = currentSwipe.magnitude;
                currentSwipe.Normalize();
                // The direction is judged on the normalized vector, with the cross axis within
                // ±0.5. A drag of (30, 200) is about 202 long and normalizes to about (0.15,
                // 0.99), so it counts as up.
                if (lenghtSwipe > 100)
                {
                    if (currentSwipe.y > 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f)
                    {
                        // DontRequireReceiver avoids an error when nothing handles the message.
                        gameObject.SendMessage("UpSwipe", SendMessageOptions.DontRequireReceiver);
                    }
                    else if (currentSwipe.y < 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f)
                    {
                        return;
                    }
                    else if (currentSwipe.x < 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f && Rect())
                    {
                        // A leftward drag, with negative x, sends RightSwipe, and a rightward drag
                        // sends LeftSwipe.
                        gameObject.SendMessage("RightSwipe", SendMessageOptions.DontRequireReceiver);
                    }
                    else if (currentSwipe.x > 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f && Rect())
                    {
                        gameObject.SendMessage("LeftSwipe", SendMessageOptions.DontRequireReceiver);
                    }
                }
            }

        }
    }

    /// <summary>
    /// Returns true unconditionally, so this check never filters a swipe.
    /// </summary>
    bool Rect()
    {
        return true;
    }
}
