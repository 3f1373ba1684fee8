/// <summary>
/// Two tween curves; EaseInStrong is 0 and the default, EaseLinear is 1.
/// </summary>
public enum TweenType
{
    EaseInStrong, EaseLinear
}
