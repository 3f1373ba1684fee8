/// <summary>
/// Values are positional, so reordering changes the number behind each name.
/// </summary>
public enum GradientType
{
    TriangleGradient,
    TwoColoredGradient,
    TwoColoredTwoMidGradient,
    TwoColoredTwoMidGradient2
}
