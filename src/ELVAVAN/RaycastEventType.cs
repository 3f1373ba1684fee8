/*
 * Three mouse event kinds; OnMouseUp is first, so it is 0 and the default.
 */
namespace ELVAVAN
{
    public enum RaycastEventType
    {
        OnMouseUp,
        OnMouseDown,
        OnMouse
    }

}
