/// <summary>
/// Four gradient kinds numbered 0 to 3 in declaration order, DefaultGradient first.
/// </summary>
public enum GradientType
{
    DefaultGradient,
    TwoColoredGradient,
    TwoColoredTwoMidGradient,
    TwoColoredTwoMidGradient2
}
