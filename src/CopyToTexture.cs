using UnityEngine;

/// <summary>
/// Renders the main camera into a screen-sized RenderTexture every frame, then returns the camera
/// to drawing on screen.
/// </summary>
public class CopyToTexture : MonoBehaviour
{
    public Camera mainCamera;
    private RenderTexture renderTexture;
    public Texture2D screenTexture;

    private void Awake()
    {
        // Create a new RenderTexture with the same size as the screen
        renderTexture = new RenderTexture(Screen.width, Screen.height, 24);
    }

    private void Update()
    {
        // Set the target texture of the main camera to the RenderTexture
        mainCamera.targetTexture = renderTexture;

        // Set the RenderTexture to be the active render target
        RenderTexture.active = renderTexture;

        // Render the scene to the RenderTexture
        mainCamera.Render();

        // Reset the render target to the default (the screen)
        RenderTexture.active = null;

        // Reset the target texture of the main camera to null
        mainCamera.targetTexture = null;
    }
}
