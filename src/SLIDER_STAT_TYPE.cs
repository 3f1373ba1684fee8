/// <summary>
/// Four slider stat kinds valued INT 0, PERC 1, END 2, CHA 3.
/// </summary>
public enum SLIDER_STAT_TYPE
{
    INT,
    PERC,
    END,
    CHA
}
