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
        // Relies on FastForwardTweenController.instance, which is set in that controller's Start.
        FastForwardTweenController.SetFFs(ff1, ff2);
    }
}
