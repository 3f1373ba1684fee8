/*
 * A plain HSV value with H in degrees and S and V in 0 to 1. The Normalized properties expose all
 * three as floats in 0 to 1, and only H is rescaled.
 */
namespace UnityEngine.UI.Extensions.ColorPicker
{
  public struct HsvColor
  {
    public double H;
    public double S;
    public double V;

    public float NormalizedH
    {
      get
      {
        // H 120 gives 0.333.
        return (float) this.H / 360f;
      }
      set
      {
        this.H = (double) value * 360.0;
      }
    }

    public float NormalizedS
    {
      get
      {
        return (float) this.S;
      }
      set
      {
        this.S = (double) value;
      }
    }

    public float NormalizedV
    {
      get
      {
        return (float) this.V;
      }
      set
      {
        this.V = (double) value;
      }
    }

    public HsvColor(double h, double s, double v)
    {
      this.H = h;
      this.S = s;
      this.V = v;
    }

    public override string ToString()
    {
      // 'f2' formats with the current culture's decimal separator.
      return "{" + this.H.ToString("f2") + "," + this.S.ToString("f2") + "," + this.V.ToString("f2") + "}";
    }
  }
}
