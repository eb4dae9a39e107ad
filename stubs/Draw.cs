// Stand-in for the host's drawing tools: a drawing is kept on its script under its tag, with its
// anchors and brush, and nothing is rendered.
using System;
using System.Windows.Media;
using NinjaTrader.NinjaScript.DrawingTools;

namespace NinjaTrader.NinjaScript.DrawingTools
{
	public class DrawingTool
	{
		public string Kind;
		public string Tag;
		public Brush Brush;
		public (DateTime Time, double Price)[] Anchors;
	}

	public class PriceLevel : DrawingTool
	{
	}
}

namespace NinjaTrader.NinjaScript
{
	/// <summary>
	/// Each method keeps one drawing per tag on its owner: a tag already in use is replaced.
	/// </summary>
	public static class Draw
	{
		public static DrawingTool Dot(IndicatorBase owner, string tag, bool isAutoScale, int barsAgo, double y, Brush brush)
		{
			return Keep(owner, new DrawingTool { Kind = "Dot", Tag = tag, Brush = brush, Anchors = new[] { (owner.Time[barsAgo], y) } });
		}

		public static DrawingTool Ray(IndicatorBase owner, string tag, DateTime startTime, double startY, DateTime endTime, double endY, Brush brush)
		{
			return Keep(owner, new DrawingTool { Kind = "Ray", Tag = tag, Brush = brush, Anchors = new[] { (startTime, startY), (endTime, endY) } });
		}

		private static DrawingTool Keep(IndicatorBase owner, DrawingTool drawing)
		{
			owner.DrawObjects[drawing.Tag] = drawing;
			return drawing;
		}
	}
}
