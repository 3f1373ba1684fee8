/// <summary>
/// Serializable pair of integers. The constructor stores x as From and y as To.
/// </summary>
[System.Serializable]
public class SwapTuple
{
    public int From;
    public int To;

    public SwapTuple(int x,int y)
    {
        From = x;
        To = y;
    }
}
