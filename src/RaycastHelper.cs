/*
 * Casts a ray each frame from the centre of the main camera's view while casting is switched on,
 * and stores the transform it hits in hitTransform, or null. The flag and the result are static,
 * so the static Cast and UnCast calls control every instance, and every instance writes the same
 * field.
 */
using System.Collections.Generic;
using UnityEngine;

public class RaycastHelper : MonoBehaviour
{
    static bool cast = false;
    public static Transform hitTransform;

    public List<Sprite> raycastCountdownSprites;

    void Update()
    {
        if (cast)
        {
            // Viewport (0.5, 0.5) is the centre of the screen, whatever the resolution.
            Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5F, 0.5F, 0));
            Debug.DrawRay(ray.origin, ray.direction * 50000, Color.red);

            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                hitTransform = hit.transform;

            }
            else
            {
                hitTransform = null;
            }
        }
        else
            hitTransform = null;
    }

    public static void Cast()
    {
        cast = true;
    }
    public static void UnCast()
    {
        cast = false;
    }
}
