/// <summary>
/// Values are explicit from -1, so default(VariationState) is 0, which is FOCUS rather than
/// DEFAULT.
/// </summary>
public enum VariationState { DEFAULT = -1, FOCUS = 0, SPIN = 1, SLANT = 2, DRAMATISE = 3}
