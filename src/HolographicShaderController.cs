/*
 * Each frame, while enabled, turns the object's distance from the main camera into a 0 to 1 value
 * and writes it to the material's "_Dis" float.
 */
using UnityEngine;

public class HolographicShaderController : MonoBehaviour
{
    public bool DissolveByDistance;
    public float minDistanceToDissolve0;
    public float maxDistanceToDissolve1;

    // Update is called once per frame
    void Update()
    {
        if (DissolveByDistance)
        {
            float a = Vector3.Distance(transform.position, Camera.main.transform.position);

            float b;
            // Distances below the minimum clamp to 0 and distances above the maximum clamp to 1;
            // for example, min 2, max 6 and distance 3 give 1/4 * 1 = 0.25.
            if (a <= minDistanceToDissolve0)
                b = 0;
            else if (a >= maxDistanceToDissolve1)
                b = 1;
            else
                b = (1f / (maxDistanceToDissolve1 - minDistanceToDissolve0)) * (a - minDistanceToDissolve0);

            // The value goes on the shared material, so every renderer using that material gets
            // it.
            GetComponent<Renderer>().sharedMaterial.SetFloat("_Dis", b);
        }
    }
}
