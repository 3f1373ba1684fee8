/*
 * Moves a screen transform and a phone transform under their mask parents, keeping world position,
 * and activates each transform plus an ancestor of its mask.
 */
using UnityEngine;

public class RawCanvasController : MonoBehaviour
{
    public Transform ScreenTransform;
    public Transform ScreenTransformParentMask;

    public Transform PhoneTransform;
    public Transform PhoneTransformParentMask;

    public void TransferScreenToMask()
    {
        ScreenTransform.SetParent(ScreenTransformParentMask,true);
        ScreenTransform.gameObject.SetActive(true);
        ScreenTransformParentMask.parent.gameObject.SetActive(true);
    }

    public void TransferPhoneToMask()
    {
        PhoneTransform.SetParent(PhoneTransformParentMask, true);
        PhoneTransform.gameObject.SetActive(true);
        // The phone's mask activates its grandparent, while the screen's mask activates only its
        // parent.
        PhoneTransformParentMask.parent.parent.gameObject.SetActive(true);
    }
}
