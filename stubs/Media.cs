// Stand-in for the desktop UI framework's brush types, which do not run here: each brush is a
// plain solid colour, and only the brushes that the scripts name are held.
namespace System.Windows.Media
{
	/// <summary>
	/// A solid colour as 0xAARRGGBB. It prints as #AARRGGBB.
	/// </summary>
	public class Brush
	{
		public readonly uint Color;

		public Brush(uint color)
		{
			Color = color;
		}

		public override string ToString()
		{
			return "#" + Color.ToString("X8");
		}
	}

	public static class Brushes
	{
		public static readonly Brush AliceBlue		= new Brush(0xFFF0F8FF);
		public static readonly Brush Gold			= new Brush(0xFFFFD700);
		public static readonly Brush Goldenrod		= new Brush(0xFFDAA520);
		public static readonly Brush Tan			= new Brush(0xFFD2B48C);
		public static readonly Brush Transparent	= new Brush(0x00FFFFFF);
		public static readonly Brush White			= new Brush(0xFFFFFFFF);
		public static readonly Brush Yellow			= new Brush(0xFFFFFF00);
	}
}
