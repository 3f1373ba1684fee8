/// <summary>
/// Seven jury effect result kinds, from Competition as 0 to Randomized as 6.
/// </summary>
public enum JuryEffectResultType
{
    Competition, Unity, Instant, Linear, Lean, BarTween, Randomized
}
