// Stand-in for the host's chart types, settings, attributes and localized strings that the
// scripts name. The host's desktop UI is not here.
using System;
using System.Globalization;
using System.Windows.Media;

namespace NinjaTrader.Gui
{
	public enum DashStyleHelper
	{
		Solid,
		DashDot
	}

	public enum PlotStyle
	{
		Hash,
		Line
	}

	public class Stroke
	{
		public Brush Brush;
		public DashStyleHelper DashStyleHelper;
		public int Width;

		public Stroke(Brush brush, DashStyleHelper dashStyleHelper, int width)
		{
			Brush			= brush;
			DashStyleHelper	= dashStyleHelper;
			Width			= width;
		}
	}

	public class Plot : Stroke
	{
		public readonly PlotStyle PlotStyle;
		public readonly string Name;

		public Plot(Stroke stroke, PlotStyle plotStyle, string name) : base(stroke.Brush, stroke.DashStyleHelper, stroke.Width)
		{
			PlotStyle	= plotStyle;
			Name		= name;
		}
	}

	/// <summary>
	/// Saves a brush as text and reads it back, the same colour out as in.
	/// </summary>
	public static class Serialize
	{
		public static string BrushToString(Brush brush)
		{
			return brush.ToString();
		}

		public static Brush StringToBrush(string text)
		{
			return new Brush(uint.Parse(text.TrimStart('#'), NumberStyles.HexNumber));
		}
	}

	/// <summary>
	/// Names the editor that the property grid uses for a property.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class PropertyEditorAttribute : Attribute
	{
		public readonly string Editor;
		public string Filter { get; set; }

		public PropertyEditorAttribute(string editor)
		{
			Editor = editor;
		}
	}
}

namespace NinjaTrader.Gui.Chart
{
	public enum ScaleJustification
	{
		Right
	}
}

namespace NinjaTrader.Core
{
	public static class Globals
	{
		public static readonly string InstallDir = AppContext.BaseDirectory;
	}
}

namespace NinjaTrader.Custom
{
	/// <summary>
	/// The host's localized strings. Their text is not here: each member returns its own name.
	/// </summary>
	public static class Resource
	{
		public static string NinjaScriptIndicatorDescriptionEMA { get { return nameof(NinjaScriptIndicatorDescriptionEMA); } }
		public static string NinjaScriptIndicatorNameEMA { get { return nameof(NinjaScriptIndicatorNameEMA); } }
		public static string Period { get { return nameof(Period); } }
	}
}

namespace NinjaTrader.NinjaScript
{
	/// <summary>
	/// Marks a property as one of the script's parameters.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class NinjaScriptPropertyAttribute : Attribute
	{
	}
}

// The scripts import these namespaces and call nothing from them. A namespace is seen from
// another assembly only when it holds a type.
namespace NinjaTrader.Cbi
{
	internal class Unused
	{
	}
}

namespace NinjaTrader.Core.FloatingPoint
{
	internal class Unused
	{
	}
}
