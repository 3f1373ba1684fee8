using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hands this object's icon pair to the fast-forward controller each time it is enabled.
/// </summary>
public class FFIconSetter : MonoBehaviour
{
    public Image ff1, ff2;

    private void OnEnable()
    {
        // FastForwardTweenController.instance is set in that controller's Start, or found on first use.
        FastForwardTweenController.SetFFs(ff1, ff2);
    }
}
