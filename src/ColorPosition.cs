/// <summary>
/// The second index of a Color[n, 2] colour pair, so Left must be 0 and Right 1.
/// </summary>
public enum ColorPosition
{
    Left,
    Right
}
