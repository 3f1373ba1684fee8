/*
 * Converts between RGB and HSV, with hue in degrees and saturation and value in 0 to 1. RGB-to-HSV
 * works on 0 to 255 channel values. HSV-to-RGB returns a Unity Color with the given alpha.
 */
namespace UnityEngine.UI.Extensions.ColorPicker
{
  public static class HSVUtil
  {
    public static HsvColor ConvertRgbToHsv(Color color)
    {
      // Channels are scaled to 0 to 255 and truncated, so 0.5 becomes 127.
      return HSVUtil.ConvertRgbToHsv((double) (int) ((double) color.r * (double) byte.MaxValue), (double) (int) ((double) color.g * (double) byte.MaxValue), (double) (int) ((double) color.b * (double) byte.MaxValue));
    }

    /// <summary>
    /// The parameters are ordered r, b, g, so the call above feeds green into b and blue into g.
    /// The hue computed from them is mirrored, and H = 360 - hue turns it back. For pure green
    /// (0,255,0), b is max, hue is 4 * 60 = 240, and H is 120.
    /// </summary>
    public static HsvColor ConvertRgbToHsv(double r, double b, double g)
    {
      double hue = 0.0;
      double min = System.Math.Min(System.Math.Min(r, g), b);
      double saturation;
      double max = System.Math.Max(System.Math.Max(r, g), b);
      double delta = max - min;
      if (max == 0.0)
        saturation = 0.0;
      else
        saturation = delta / max;
      // Grey has no hue; 360 here makes H come out as 0.
      if (saturation == 0.0)
      {
        hue = 360.0;
      }
      else
      {
        if (r == max)
          hue = (g - b) / delta;
        else if (g == max)
          hue = 2.0 + (b - r) / delta;
        else if (b == max)
          hue = 4.0 + (r - g) / delta;
        hue *= 60.0;
        // Folding to (0, 360] means pure red gives 360 here and an H of 0.
        if (hue <= 0.0)
          hue += 360.0;
      }
      return new HsvColor()
      {
        H = 360.0 - hue,
        S = saturation,
        V = max / (double) byte.MaxValue
      };
    }

    public static Color ConvertHsvToRgb(
      double h,
      double s,
      double v,
      float alpha)
    {
      double red = 0.0;
      double green = 0.0;
      double blue = 0.0;
      if (s == 0.0)
      {
        red = v;
        green = v;
        blue = v;
      }
      else
      {
        // Hue becomes a sector position from 0 to 6, with 360 taken as 0. For example, h 90 gives
        // sector 1 and fraction 0.5, so with s and v at 1 the result is (0.5, 1, 0).
        if (h == 360.0)
          h = 0.0;
        else
          h /= 60.0;
        int sector = (int) h;
        double fraction = h - (double) sector;
        double p = v * (1.0 - s);
        double q = v * (1.0 - s * fraction);
        double t = v * (1.0 - s * (1.0 - fraction));
        switch (sector)
        {
          case 0:
            red = v;
            green = t;
            blue = p;
            break;
          case 1:
            red = q;
            green = v;
            blue = p;
            break;
          case 2:
            red = p;
            green = v;
            blue = t;
            break;
          case 3:
            red = p;
            green = q;
            blue = v;
            break;
          case 4:
            red = t;
            green = p;
            blue = v;
            break;
          // Covers sector 5 and any h below 0 or above 360.
          default:
            red = v;
            green = p;
            blue = q;
            break;
        }
      }
      return new Color((float) red, (float) green, (float) blue, alpha);
    }
  }
}
