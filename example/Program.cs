// The start: does the host's part for one indicator and no more. It reads bars from CSV, creates
// the indicator, sets its properties as the property grid does, applies it through the host
// stand-in and prints what it plotted, painted, drew and played.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using NinjaTrader.Data;
using NinjaTrader.NinjaScript.DrawingTools;
using NinjaTrader.NinjaScript.Indicators;

namespace Example
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			if (args.Length < 2)
			{
				Console.Error.WriteLine("usage: <IndicatorClassName> <primary.csv> [<csv for each series the indicator adds>] [--tick <tick size>] [Property=Value ...]");
				return 2;
			}
			try
			{
				Type type = typeof(Indicator).Assembly.GetTypes().FirstOrDefault(t => t.Name == args[0] && t.IsSubclassOf(typeof(Indicator)));
				if (type == null)
					throw new ArgumentException("There is no indicator named " + args[0] + ".");
				Indicator indicator = (Indicator)Activator.CreateInstance(type);
				List<Bars> bars = new List<Bars>();
				double tickSize = 0.01;
				for (int i = 1; i < args.Length; i++)
				{
					if (args[i] == "--tick")
						tickSize = double.Parse(args[++i]);
					else if (args[i].Contains('='))
						SetProperty(indicator, args[i]);
					else
						bars.Add(ReadBars(args[i]));
				}
				indicator.Apply(tickSize, bars.ToArray());
				Print(indicator);
				return 0;
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e.Message);
				return 1;
			}
		}

		/// <summary>
		/// Sets Property=Value as the property grid does: the text is converted to the property's
		/// type and checked against its DataAnnotations before it is set.
		/// </summary>
		public static void SetProperty(Indicator indicator, string assignment)
		{
			string[] parts = assignment.Split('=', 2);
			PropertyInfo property = indicator.GetType().GetProperty(parts[0]);
			if (property == null || !property.CanWrite)
				throw new ArgumentException(indicator.GetType().Name + " has no property " + parts[0] + ".");
			object value = TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(parts[1]);
			Validator.ValidateProperty(value, new ValidationContext(indicator) { MemberName = property.Name });
			property.SetValue(indicator, value);
		}

		// The header is Time,Open,High,Low,Close.
		private static Bars ReadBars(string path)
		{
			Bars bars = new Bars();
			foreach (string[] fields in File.ReadLines(path).Skip(1).Where(line => line.Trim() != "").Select(line => line.Split(',')))
				bars.Add(DateTime.Parse(fields[0]), double.Parse(fields[1]), double.Parse(fields[2]), double.Parse(fields[3]), double.Parse(fields[4]));
			return bars;
		}

		private static void Print(Indicator indicator)
		{
			Bars primary = indicator.BarsArray[0];
			for (int i = 0; i < primary.Time.Count; i++)
			{
				string line = string.Format("{0:yyyy-MM-dd HH:mm:ss} Close={1}", primary.Time.GetValueAt(i), primary.Close.GetValueAt(i));
				for (int plot = 0; plot < indicator.Plots.Count; plot++)
					line += string.Format(" {0}={1:0.####}", indicator.Plots[plot].Name, indicator.Values[plot].GetValueAt(i));
				if (indicator.BarBrushes.GetValueAt(i) != null)
					line += " BarBrush=" + indicator.BarBrushes.GetValueAt(i);
				Console.WriteLine(line);
			}
			foreach (DrawingTool drawing in indicator.DrawObjects.Values)
				Console.WriteLine("Draw {0} {1} {2} {3}", drawing.Tag, drawing.Kind, string.Join(" ", drawing.Anchors.Select(anchor => string.Format("{0:yyyy-MM-dd HH:mm:ss}@{1}", anchor.Time, anchor.Price))), drawing.Brush);
			foreach (string sound in indicator.SoundsPlayed)
				Console.WriteLine("PlaySound " + sound);
		}
	}
}
