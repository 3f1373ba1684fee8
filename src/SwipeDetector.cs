using System;
using UnityEngine;

public enum SwipeDirection
{
    Up,
    Down,
    Left,
    Right
}

public struct SwipeData
{
    public SwipeDirection Direction;
}

/// <summary>
/// Raises OnSwipe when the mouse is pressed and released at least minDistanceForSwipe pixels
/// apart, in the direction of the larger movement.
/// </summary>
public class SwipeDetector : MonoBehaviour
{
    public float minDistanceForSwipe = 20f;

    public event Action<SwipeData> OnSwipe;

    Vector3 downPosition;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
            downPosition = Input.mousePosition;

        if (Input.GetMouseButtonUp(0))
        {
            Vector3 delta = Input.mousePosition - downPosition;
            if (Mathf.Max(Mathf.Abs(delta.x), Mathf.Abs(delta.y)) < minDistanceForSwipe)
                return;
            SwipeData data = new SwipeData();
            if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
                data.Direction = delta.x > 0 ? SwipeDirection.Right : SwipeDirection.Left;
            else
                data.Direction = delta.y > 0 ? SwipeDirection.Up : SwipeDirection.Down;
            OnSwipe?.Invoke(data);
        }
    }
}
