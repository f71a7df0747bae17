// Stand-in for ColorMine: Rgb and Lab colour spaces and the sRGB to CIELAB (D65) conversion.
using System;

namespace ColorMine.ColorSpaces
{
	/// <summary>sRGB, channels 0..255.</summary>
	public class Rgb
	{
		public double R { get; set; }
		public double G { get; set; }
		public double B { get; set; }
	}

	/// <summary>CIELAB, L 0..100.</summary>
	public class Lab
	{
		public double L { get; set; }
		public double A { get; set; }
		public double B { get; set; }
	}
}

namespace ColorMine.ColorSpaces.Conversions
{
	public static class LabConverter
	{
		const double Xn = 95.047, Yn = 100.0, Zn = 108.883;

		/// <summary>Fills item with the colour: sRGB to linear, to XYZ (D65), to Lab.</summary>
		public static void ToColorSpace(Rgb color, Lab item)
		{
			double r = Linear(color.R), g = Linear(color.G), b = Linear(color.B);
			double x = r * 0.4124564 + g * 0.3575761 + b * 0.1804375;
			double y = r * 0.2126729 + g * 0.7151522 + b * 0.0721750;
			double z = r * 0.0193339 + g * 0.1191920 + b * 0.9503041;
			double fx = F(x / Xn), fy = F(y / Yn), fz = F(z / Zn);
			item.L = 116.0 * fy - 16.0;
			item.A = 500.0 * (fx - fy);
			item.B = 200.0 * (fy - fz);
		}

		static double Linear(double c)
		{
			c /= 255.0;
			return (c > 0.04045 ? Math.Pow((c + 0.055) / 1.055, 2.4) : c / 12.92) * 100.0;
		}

		static double F(double t)
		{
			const double e = 216.0 / 24389.0, k = 24389.0 / 27.0;
			return t > e ? Math.Pow(t, 1.0 / 3.0) : (k * t + 16.0) / 116.0;
		}
	}
}
