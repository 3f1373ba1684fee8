using UnityEngine;

public class BillboardHelper : MonoBehaviour
{
    /// <summary>
    /// This class offers ways to help billboarding objects.
    /// </summary>
    void LateUpdate()
    {
        // This runs in LateUpdate so it uses the camera's final rotation for the frame. Copying
        // the camera's rotation rather than aiming at its position keeps all billboards parallel.
        // A camera tagged MainCamera must exist.
        transform.LookAt(transform.position + Camera.main.transform.rotation * Vector3.forward, Camera.main.transform.rotation * Vector3.up);
    }
}
