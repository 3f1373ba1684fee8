/// <summary>
/// Two states, OPEN and CLOSED; an unset field defaults to OPEN, value zero.
/// </summary>
public enum CallPanelState
{
    OPEN,
    CLOSED
}
