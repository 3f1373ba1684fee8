/*
 * Moves this object's world position with a Pixelplacement tween when go is called. It moves
 * either by a fixed offset from where the object is now or to another transform's position, once
 * or ping-ponging, with one of two easings.
 */
using Pixelplacement;
using UnityEngine;

public class TweenGoTo : MonoBehaviour
{
    public Transform destination;

    public Vector3 vector3Offset;

    public TweenType tweenType;

    public float duration;

    public bool isLoop;
    public void go()
    {
        // A non-zero offset wins, and destination is read only when the offset is zero.
        if(vector3Offset != Vector3.zero)
        {
            // The target is taken at call time. At (1, 2, 0) with offset (0, 3, 0) it is (1, 5,
            // 0), and a second call after arrival aims at (1, 8, 0).
            Vector3 destinationPos = transform.position + vector3Offset;

            if (isLoop == false)
            {
                // A tweenType that matches neither case starts no tween.
                switch (tweenType)
                {
                    case TweenType.EaseInStrong:
                        Tween.Position(transform, destinationPos, duration, 0f, Tween.EaseInStrong, Tween.LoopType.None, null, null, true);
                        break;

                    case TweenType.EaseLinear:
                        Tween.Position(transform, destinationPos, duration, 0f, Tween.EaseLinear, Tween.LoopType.None, null, null, true);
                        break;
                }
            }
            else
            {
                // PingPong runs to the target and back repeatedly instead of stopping there.
                switch (tweenType)
                {
                    case TweenType.EaseInStrong:
                        Tween.Position(transform, destinationPos, duration, 0f, Tween.EaseInStrong, Tween.LoopType.PingPong, null, null, true);
                        break;

                    case TweenType.EaseLinear:
                        Tween.Position(transform, destinationPos, duration, 0f, Tween.EaseLinear, Tween.LoopType.PingPong, null, null, true);
                        break;
                }
            }
        }
        else
        {
            if(isLoop == false)
            {
                switch (tweenType)
                {
                    case TweenType.EaseInStrong:
                        // The destination position is sampled once, so moving destination during
                        // the tween does not change where the tween ends.
                        Tween.Position(transform, destination.transform.position, duration, 0f, Tween.EaseInStrong, Tween.LoopType.None, null, null, true);
                        break;

                    case TweenType.EaseLinear:
                        Tween.Position(transform, destination.transform.position, duration, 0f, Tween.EaseLinear, Tween.LoopType.None, null, null, true);
                        break;
                }
            }
            else
            {
                switch (tweenType)
                {
                    case TweenType.EaseInStrong:
                        Tween.Position(transform, destination.transform.position, duration, 0f, Tween.EaseInStrong, Tween.LoopType.PingPong, null, null, true);
                        break;

                    case TweenType.EaseLinear:
                        Tween.Position(transform, destination.transform.position, duration, 0f, Tween.EaseLinear, Tween.LoopType.PingPong, null, null, true);
                        break;
                }
            }
        }


        
    }
}
