/*
 * Turns the object from mouse movement: horizontal motion adds to the yaw with no limit, and
 * vertical motion adds to the pitch, which is clamped to plus or minus clampAngle degrees. Start
 * seeds both angles from the rotation the object starts with.
 */
using UnityEngine;

public class MouseLook : MonoBehaviour
{
    public float mouseSensitivity = 100f;
    public float clampAngle = 80f;

    private float rotY;
    private float rotX;
    // Start is called before the first frame update
    void Start()
    {
        Vector3 rot = transform.localRotation.eulerAngles;
        rotY = rot.y;
        // DeltaAngle maps the 0 to 360 Euler pitch into -180 to 180, so 350 becomes -10 and the
        // symmetric clamp works from the first frame.
        rotX = Mathf.DeltaAngle(0f, rot.x);
    }

    // Update is called once per frame
    void Update()
    {
        float mouseX = Input.GetAxis("Mouse X");
        float mouseY = -Input.GetAxis("Mouse Y");

        rotY += mouseX * mouseSensitivity * Time.deltaTime;
        rotX += mouseY * mouseSensitivity * Time.deltaTime;

        rotX = Mathf.Clamp(rotX, -clampAngle, clampAngle);

        Quaternion localRotation = Quaternion.Euler(rotX, rotY, 0.0f);
        // Sets the world rotation, so any rotation on a parent is not combined in.
        transform.rotation = localRotation;
    
    }
}
