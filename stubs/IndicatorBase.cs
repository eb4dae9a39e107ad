// Stand-in for the host's script base: the part of the charting platform that creates a script,
// steps it through its states, hands it bars and keeps what it plots, paints, draws and plays.
// The platform itself is not here and is not rebuilt.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Xml.Serialization;
using NinjaTrader.Data;
using NinjaTrader.Gui;
using NinjaTrader.Gui.Chart;
using NinjaTrader.NinjaScript.DrawingTools;

namespace NinjaTrader.NinjaScript
{
	public enum State
	{
		SetDefaults,
		Configure,
		Historical,
		Terminated
	}

	public enum Calculate
	{
		OnBarClose
	}

	/// <summary>
	/// The host saves a script's settings with XmlSerializer: what it hands the script and keeps
	/// from a run is left out.
	/// </summary>
	public abstract class IndicatorBase
	{
		private readonly List<string> addedSeries = new List<string>();
		private string licenseVendor;
		private string licenseProduct;
		private Series<double> hostInput;

		/// <summary>
		/// The primary series first, then one for each series that the script adds.
		/// </summary>
		[XmlIgnore]
		public readonly List<Bars> BarsArray = new List<Bars>();
		[XmlIgnore]
		public readonly List<Plot> Plots = new List<Plot>();
		/// <summary>
		/// One series for each plot, aligned to the primary series, as is BarBrushes.
		/// </summary>
		[XmlIgnore]
		public readonly List<Series<double>> Values = new List<Series<double>>();
		public readonly Series<Brush> BarBrushes;
		[XmlIgnore]
		public readonly Dictionary<string, DrawingTool> DrawObjects = new Dictionary<string, DrawingTool>();
		/// <summary>
		/// The sound files played, in order. There is no audio device here, so nothing plays.
		/// </summary>
		[XmlIgnore]
		public readonly List<string> SoundsPlayed = new List<string>();

		[XmlIgnore]
		public State State { get; private set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public Calculate Calculate { get; set; }
		public bool IsOverlay { get; set; }
		public bool DisplayInDataBox { get; set; }
		public bool DrawOnPricePanel { get; set; }
		public bool PaintPriceMarkers { get; set; }
		public ScaleJustification ScaleJustification { get; set; }
		public bool IsSuspendedWhileInactive { get; set; }
		public bool ArePlotsConfigurable { get; set; }
		public bool IsAutoScale { get; set; }
		[XmlIgnore]
		public double TickSize { get; private set; }
		[XmlIgnore]
		public int BarsInProgress { get; private set; }

		// The bar series below follow BarsInProgress.
		public int CurrentBar { get { return BarsArray[BarsInProgress].CurrentBar; } }
		public Series<DateTime> Time { get { return BarsArray[BarsInProgress].Time; } }
		public Series<double> Open { get { return BarsArray[BarsInProgress].Open; } }
		public Series<double> High { get { return BarsArray[BarsInProgress].High; } }
		public Series<double> Low { get { return BarsArray[BarsInProgress].Low; } }
		public Series<double> Close { get { return BarsArray[BarsInProgress].Close; } }
		public Series<double> Input { get { return Close; } }
		public Series<double> Value { get { return Values[0]; } }

		protected IndicatorBase()
		{
			BarBrushes = new Series<Brush>(new List<Brush>(), () => BarsArray[0].CurrentBar);
			SetState(State.SetDefaults);
		}

		/// <summary>
		/// A hosted script's value some bars ago. It first takes every bar of its input that it
		/// has not yet seen.
		/// </summary>
		public double this[int barsAgo]
		{
			get
			{
				while (hostInput != null && CurrentBar < hostInput.CurrentBar)
				{
					BarsArray[0].CurrentBar++;
					OnBarUpdate();
				}
				return Value[barsAgo];
			}
		}

		protected virtual void OnStateChange()
		{
		}

		protected virtual void OnBarUpdate()
		{
		}

		protected void AddPlot(Brush brush, string name)
		{
			AddPlot(new Stroke(brush, DashStyleHelper.Solid, 1), PlotStyle.Line, name);
		}

		protected void AddPlot(Stroke stroke, PlotStyle plotStyle, string name)
		{
			Plots.Add(new Plot(stroke, plotStyle, name));
			Values.Add(new Series<double>(new List<double>(), () => BarsArray[0].CurrentBar));
		}

		protected void AddDataSeries(BarsPeriodType periodType, int value)
		{
			addedSeries.Add(value + " " + periodType);
		}

		protected void VendorLicense(string vendor, string product, string url, string email, object other)
		{
			licenseVendor	= vendor;
			licenseProduct	= product;
		}

		protected void PlaySound(string path)
		{
			SoundsPlayed.Add(path);
		}

		/// <summary>
		/// Applies the script to its bars, the primary series first. A script that called
		/// VendorLicense runs only if the licence server grants its product.
		/// </summary>
		public void Apply(double tickSize, params Bars[] bars)
		{
			if (licenseProduct != null && !LicenseServer.Grants(licenseVendor, licenseProduct))
			{
				SetState(State.Terminated);
				throw new InvalidOperationException(string.Format("The licence server refused product {0} of vendor {1}; {2} is ended.", licenseProduct, licenseVendor, GetType().Name));
			}
			Run(tickSize, bars);
		}

		/// <summary>
		/// The step after the licence check: configures the script, hands it each bar of every
		/// series in time order, the primary first on equal times, and then ends it.
		/// </summary>
		public void Run(double tickSize, params Bars[] bars)
		{
			TickSize = tickSize;
			BarsArray.Add(bars[0]);
			SetState(State.Configure);
			if (bars.Length <= addedSeries.Count)
				throw new InvalidOperationException(string.Format("{0} adds a {1} series and no bars are given for it.", GetType().Name, addedSeries[bars.Length - 1]));
			BarsArray.AddRange(bars.Skip(1).Take(addedSeries.Count));
			foreach (Bars series in BarsArray)
				series.CurrentBar = -1;
			SetState(State.Historical);
			while (true)
			{
				Bars next = BarsArray.OrderBy(b => b.NextTime).First();
				if (next.NextTime == DateTime.MaxValue)
					break;
				BarsInProgress = BarsArray.IndexOf(next);
				next.CurrentBar++;
				OnBarUpdate();
			}
			SetState(State.Terminated);
		}

		/// <summary>
		/// Hosts this script on another script's series. It is configured now and takes the bars
		/// of that series when it is indexed.
		/// </summary>
		public void SetInput(Series<double> input)
		{
			hostInput = input;
			BarsArray.Add(new Bars(input.values));
			SetState(State.Configure);
			SetState(State.Historical);
		}

		private void SetState(State state)
		{
			State = state;
			OnStateChange();
		}
	}
}
