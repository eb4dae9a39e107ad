/*
 * Plots exponential moving averages of periods 400 and 800, taken from an added one-minute series,
 * on the chart's own bars. It also marks two-bar reversal pivots, joins successive pivots with
 * rays and plays capped sound alerts when a bar closes near either average. One-minute updates
 * store the latest averages in fields, and each primary-bar update copies those fields into the
 * two plots, so a primary bar shows whatever one-minute values were computed last. Pivot prices
 * and times persist across bars in newest/previous field pairs. Alert counters persist until price
 * leaves the alert zone.
 */
#region Using declarations
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Xml.Serialization;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.Gui;
using NinjaTrader.Gui.Chart;
using NinjaTrader.NinjaScript;
using NinjaTrader.Core.FloatingPoint;
using NinjaTrader.NinjaScript.Indicators;
using System.Windows;
using System.Windows.Media;

#endregion
//ver 1.0.0.1
namespace NinjaTrader.NinjaScript.Indicators.OBVIVAN
{
	public class DalvaVel : Indicator
	{
		/// <summary>
		/// Pivot state for the rays: the 1 fields hold the newest pivot and the 2 fields the one
		/// before it. A 2 price of 0 means no pivot has been seen yet, so the first pivot only
		/// seeds it and draws nothing.
		/// </summary>
		private double dTrendLineUp1 = 0;
		private double dTrendLineUp2 = 0;
		private double dTrendLineDown1 = 0;
		private double dTrendLineDown2 = 0;
		private DateTime tTrendLineUp1Time = DateTime.MinValue;
		private DateTime tTrendLineUp2Time = DateTime.MinValue;
		private DateTime tTrendLineDown1Time = DateTime.MinValue;
		private DateTime tTrendLineDown2Time = DateTime.MinValue;
		/// <summary>
		/// Latest EMA(400) and EMA(800) of the one-minute series. They stay 0 until that series
		/// passes its warm-up, so the plots read 0 until then.
		/// </summary>
		private double dEMA400 = 0;
		private double dEMA800 = 0;
		
		#region  Line Control
		private bool bShowFoundationLIne = true;
		private Brush pFoundationLineColor = Brushes.Gold;
		private int nFoundationLineWidth = 2;
		private DashStyleHelper eFoundationLineStyle = DashStyleHelper.DashDot;
		private bool bDisplayInstitutionLine = true;
		private Brush pInstitutionLineColor = Brushes.Tan;
		private int nInstitutionLineWidth = 2;
		private DashStyleHelper eInstitutionLineStyle = DashStyleHelper.DashDot;
		private Brush pPivotSwingLowColor = Brushes.Yellow;
		private Brush pPivotSwingHighColor = Brushes.AliceBlue;
		#endregion
		
		#region Alert Settings
		/// <summary>
		/// Sounds played during the current stay inside the alert zone. Reset to 0 whenever a close
		/// falls outside the zone or the alert is off.
		/// </summary>
		private int nRingFoundationCount = 0;
		private int nRingInstitutionCount = 0;
		
		private bool bPlayFoundationLineAlert = false;
		/// <summary>
		/// Defaults are a cap of 5 sounds per stay and a zone of 12 ticks on either side of the
		/// line. The property setters keep both values at least 1.
		/// </summary>
		private int nNumberOfFoundationLineRings = 5;
		private int nTicksAwayFromFoundationLine = 12;
		
		private bool bPlayInstitutionLineAlert = false;
		private int nNumberOfInstitutionLineRings = 5;
		private int nTicksAwayFromInstitutionLine = 12;
		#endregion

		
		protected override void OnStateChange()
		{
			if (State == State.SetDefaults)
			{
				Description									= @"Enter the description for your new custom Indicator here.";
				Name										= "DalvaVel";
				Calculate									= Calculate.OnBarClose;
				IsOverlay									= true;
				DisplayInDataBox							= true;
				DrawOnPricePanel							= true;
				PaintPriceMarkers							= true;
				ScaleJustification							= NinjaTrader.Gui.Chart.ScaleJustification.Right;
				//Disable this property if your indicator requires custom values that cumulate with each new market data event.
				//See Help Guide for additional information.
				IsSuspendedWhileInactive					= true;
				ArePlotsConfigurable						= false;
				IsAutoScale									= false;
				
				string VendorName = "ABC123SingleIndicator";
				string license = "ABC123Trader"; // Just Vendor Name
				string email_address = "register@vendor-site.example";
				string website_address = "https://vendor-site.example";
					
				VendorLicense(license, VendorName, website_address, email_address, null);
				
				// Plot 0 is the 400-period line, drawn as hash marks, and plot 1 is the 800-period
				// line. This order fixes the Values indices read by ChangeOver and
				// InstitutionLine.
				AddPlot(new Stroke(pFoundationLineColor, eFoundationLineStyle, nFoundationLineWidth), PlotStyle.Hash, "ChangeOver");
				AddPlot(new Stroke(pInstitutionLineColor, eInstitutionLineStyle, nInstitutionLineWidth), PlotStyle.Line, "InstitutionLine");
				
				// Default alert sounds are .wav files under the platform install folder. The
				// file-picker properties let the user replace either path.
				sFoundationLineSoundFile = NinjaTrader.Core.Globals.InstallDir + @"\sounds\ABC123Tradersounds\Foundation Line Alert.wav";
				sInstitutionLineSoundFile = NinjaTrader.Core.Globals.InstallDir + @"\sounds\ABC123Tradersounds\Institution Line Alert.wav";
			}
			else if (State == State.Configure)
			{			
				// Adds the one-minute series as BarsInProgress 1. OnBarUpdate computes both
				// averages only in calls for this series.
				AddDataSeries(BarsPeriodType.Minute, 1);
				// The strokes are set again here so that property values edited by the user
				// replace the ones built in SetDefaults. A line that is switched off is drawn
				// transparent. Its values are still computed, because the alerts read them.
				Plots[0].Width = nFoundationLineWidth;
				Plots[0].Brush = bShowFoundationLIne ? pFoundationLineColor : Brushes.Transparent;
				Plots[0].DashStyleHelper = eFoundationLineStyle;
				Plots[1].Width = nInstitutionLineWidth;
				Plots[1].Brush = bDisplayInstitutionLine ? pInstitutionLineColor : Brushes.Transparent;
				Plots[1].DashStyleHelper = eInstitutionLineStyle;

				// Clears the display name once configuration runs.
				Name = "";
			}
		}

		protected override void OnBarUpdate()
		{
			// CurrentBar belongs to whichever series is updating, so each series skips its first
			// three bars. The pivot test below reads the previous bar's open and close.
			if(CurrentBar < 3 )
				return;
				
			if (BarsInProgress == 1)
			{
				// The EMA helper keys its cached instance on the current Input, so here the
				// averages run over the one-minute data and stay separate from any instance built
				// on the primary series.
				dEMA400 = EMA(400)[0];
				dEMA800 = EMA(800)[0];
			}
			
			if (BarsInProgress == 0)
			{
				// If no one-minute bar has updated since the previous primary bar, the same values
				// are written again.
				ChangeOver[0] = dEMA400;
				InstitutionLine[0] = dEMA800;
				// Swing low: the previous bar closed down and this bar closes up. Example with a
				// 0.25 tick and a low of 100.00: the dot and the pivot price sit at 99.75.
				if(Open[1] > Close[1] && Open[0] < Close[0])
				{
					BarBrushes[0] = Brushes.White;
					// The tag includes CurrentBar, so each pivot keeps its own dot. The swing-high
					// branch uses the same tag, but the two tests cannot both pass on one bar.
					Draw.Dot(this, "Dot" + CurrentBar.ToString(), false, 0, Low[0] - 1 * TickSize, pPivotSwingLowColor);
					dTrendLineUp1 = (Low[0] - 1 * TickSize);
					tTrendLineUp1Time = Time[0];
					if(dTrendLineUp2 == 0)
					{
						dTrendLineUp2 = dTrendLineUp1;
						tTrendLineUp2Time = tTrendLineUp1Time;
					}
					else
					{
						// A ray is drawn only for a higher low. Its fixed tag makes each new ray
						// replace the last one. Example: previous 99.75 and new 100.25 draw a
						// rising ray, while a new 99.50 draws nothing.
						if(dTrendLineUp1 > dTrendLineUp2)
						{
							Draw.Ray(this, "UpTrendLine", tTrendLineUp2Time, dTrendLineUp2, tTrendLineUp1Time, dTrendLineUp1, pPivotSwingLowColor);
						}
						// The newest pivot becomes the reference for the next comparison whether
						// or not a ray was drawn.
						dTrendLineUp2 = dTrendLineUp1;
						tTrendLineUp2Time = tTrendLineUp1Time;
					}
				}	
				// Swing high, the mirror case: the previous bar closed up and this one closes
				// down, and the pivot sits one tick above the high.
				if(Open[1] < Close[1] && Open[0] > Close[0])
				{
					BarBrushes[0] = Brushes.Yellow;
					Draw.Dot(this, "Dot" + CurrentBar.ToString(), false, 0, High[0] + 1 * TickSize, pPivotSwingHighColor);
					dTrendLineDown1 = (High[0] + 1 * TickSize);
					tTrendLineDown1Time = Time[0];
					if(dTrendLineDown2 == 0)
					{
						dTrendLineDown2 = dTrendLineDown1;
						tTrendLineDown2Time = tTrendLineDown1Time;
					}
					else
					{
						// A ray is drawn only for a lower high, with one fixed tag so it replaces
						// the previous down ray.
						if(dTrendLineDown1 < dTrendLineDown2)
						{
							Draw.Ray(this, "DownTrendLine", tTrendLineDown2Time, dTrendLineDown2, tTrendLineDown1Time, dTrendLineDown1, pPivotSwingHighColor);
						}
						dTrendLineDown2 = dTrendLineDown1;
						tTrendLineDown2Time = tTrendLineDown1Time;
					}
				}
				// Distance in ticks from the close to the 400-period line must be strictly below
				// the threshold. Example: a close of 4500.00, a line at 4499.00 and a 0.25 tick
				// give 4 ticks, inside a 12-tick zone.
				if (Math.Abs(Close[0] - ChangeOver[0]) / TickSize < nTicksAwayFromFoundationLine && bPlayFoundationLineAlert)
				{
					// With Calculate.OnBarClose, at most one sound plays per primary bar close.
					// With the default of 5, five closes in a row inside the zone sound, then it
					// stays silent until price leaves and returns.
					if (nRingFoundationCount < nNumberOfFoundationLineRings)
					{
						PlaySound(sFoundationLineSoundFile);
						nRingFoundationCount++;
					}
				}
				else
				{
					// Leaving the zone, or having the alert switched off, rearms the counter.
					nRingFoundationCount = 0;
				}
				// Same rule for the 800-period line, with its own threshold and counter.
				if (Math.Abs(Close[0] - InstitutionLine[0]) / TickSize < nTicksAwayFromInstitutionLine && bPlayInstitutionLineAlert)
				{	
					if (nRingInstitutionCount < nNumberOfInstitutionLineRings)
					{
						PlaySound(sInstitutionLineSoundFile);
						nRingInstitutionCount++;
					}
				}
				else
				{
					nRingInstitutionCount = 0;
				}
			}
		}
		#region Properties
		#region Lines Control
		[Display(ResourceType = typeof(Custom.Resource), Name = "Show Foundaton Line", GroupName = "Foundation Line", Order = 00)]
		public bool ShowFoundationLIne
		{
			get { return bShowFoundationLIne; }
			set { bShowFoundationLIne = value; }
		}

		/// <summary>
		/// Brushes are skipped by XML serialization. The hidden string property below carries the
		/// color into saved settings instead.
		/// </summary>
		[XmlIgnore]
		[Display(ResourceType = typeof(Custom.Resource), Name = "Foundation Line Color", GroupName = "Foundation Line", Order = 01)]
		public Brush FoundationLineColor
		{
			get { return pFoundationLineColor; }
			set { pFoundationLineColor = value; }
		}
		/// <summary>
		/// Converts the brush to and from text when settings are saved or restored.
		/// </summary>
		[Browsable(false)]
		public string pFoundationLineColorSerialize
		{
			get { return Serialize.BrushToString(pFoundationLineColor); }
			set { pFoundationLineColor = Serialize.StringToBrush(value); }
		}
		
		[Display(ResourceType = typeof(Custom.Resource), Name = "Foundation Line Width", GroupName = "Foundation Line", Order = 3)]
		public int FoundationLineWidth
		{
			get { return nFoundationLineWidth; }
			// Widths below 1 are raised to 1.
			set { nFoundationLineWidth = Math.Max(1, value); }
		}
		
		[Display(ResourceType = typeof(Custom.Resource), Name = "Foundation Line Style", GroupName = "Foundation Line", Order = 4)]
		public DashStyleHelper FoundationLineStyle
		{
			get { return eFoundationLineStyle; }
			set { eFoundationLineStyle = value; }
		}
		
		[Display(ResourceType = typeof(Custom.Resource), Name = "Show Instatution Line", GroupName = "Institution Line", Order = 00)]
		public bool DisplayInstitutionLine
		{
			get { return bDisplayInstitutionLine; }
			set { bDisplayInstitutionLine = value; }
		}

		[XmlIgnore]
		[Display(ResourceType = typeof(Custom.Resource), Name = "Institution Line Color", GroupName = "Institution Line", Order = 01)]
		public Brush InstitutionLineColor
		{
			get { return pInstitutionLineColor; }
			set { pInstitutionLineColor = value; }
		}
		[Browsable(false)]
		public string pInstitutionLineColorSerialize
		{
			get { return Serialize.BrushToString(pInstitutionLineColor); }
			set { pInstitutionLineColor = Serialize.StringToBrush(value); }
		}

		[Display(ResourceType = typeof(Custom.Resource), Name = "Institution Line Width", GroupName = "Institution Line", Order = 3)]
		public int InstitutionLineWidth
		{
			get { return nInstitutionLineWidth; }
			set { nInstitutionLineWidth = Math.Max(1, value); }
		}
		
		[Display(ResourceType = typeof(Custom.Resource), Name = "Institution Line Style", GroupName = "Institution Line", Order = 4)]
		public DashStyleHelper InstitutionLineStyle
		{
			get { return eInstitutionLineStyle; }
			set { eInstitutionLineStyle = value; }
		}

		[XmlIgnore]
		[Display(ResourceType = typeof(Custom.Resource), Name = "Pivot Swing Low Color", GroupName = "Pivots", Order = 00)]
		public Brush PivotSwingLowColor
		{
			get { return pPivotSwingLowColor; }
			set { pPivotSwingLowColor = value; }
		}
		[Browsable(false)]
		public string pPivotSwingLowColorSerialize
		{
			get { return Serialize.BrushToString(pPivotSwingLowColor); }
			set { pPivotSwingLowColor = Serialize.StringToBrush(value); }
		}

		[XmlIgnore]
		[Display(ResourceType = typeof(Custom.Resource), Name = "Pivot Swing High Color", GroupName = "Pivots", Order = 01)]
		public Brush PivotSwingHighColor
		{
			get { return pPivotSwingHighColor; }
			set { pPivotSwingHighColor = value; }
		}
		[Browsable(false)]
		public string pPivotSwingHighColorSerialize
		{
			get { return Serialize.BrushToString(pPivotSwingHighColor); }
			set { pPivotSwingHighColor = Serialize.StringToBrush(value); }
		}
		#endregion
		
		#region Alert Properties
		[Display(ResourceType = typeof(Custom.Resource), Name = "Play Foundation Alert Sound", GroupName = "Foundation Line", Order = 0)]
		public bool PlayFoundationLineAlert
		{
			get { return  bPlayFoundationLineAlert; }
			set { bPlayFoundationLineAlert = value; }
		}
		[Display(Name = "Repeat Number of Times", Order = 1, GroupName = "Foundation Line")]
		public int NumberOfFoundationLineRings
		{
			get { return nNumberOfFoundationLineRings; }
			// Values below 1 are raised to 1, so an enabled alert plays at least one sound per
			// stay in the zone.
			set { nNumberOfFoundationLineRings = Math.Max(1, value); }
		}
		[Display(Name = "Ticks Away From Line", Order = 2, GroupName = "Foundation Line")]
		public int TicksAwayFromFoundationLine
		{
			get { return nTicksAwayFromFoundationLine; }
			// Clamped to at least 1, so a close exactly on the line, at distance 0, still passes
			// the strict less-than test.
			set { nTicksAwayFromFoundationLine = Math.Max(1, value); }
		}
		[PropertyEditor("NinjaTrader.Gui.Tools.FilePathPicker", Filter="Wav Files (*.wav)|*.wav")]
		[Display(Name = "Foundation Line Alert sound", Order = 4, GroupName = "Foundation Line")]
		public string sFoundationLineSoundFile
		{ get; set;}
		
		[Display(ResourceType = typeof(Custom.Resource), Name = "Play Institution Alert Sound", GroupName = "Institution Line", Order = 0)]
		public bool PlayInstitutionLineAlert
		{
			get { return  bPlayInstitutionLineAlert; }
			set { bPlayInstitutionLineAlert = value; }
		}
		[Display(Name = "Repeat Number of Times", Order = 1, GroupName = "Institution Line")]
		public int NumberOfInstitutionLineRings
		{
			get { return nNumberOfInstitutionLineRings; }
			set { nNumberOfInstitutionLineRings = Math.Max(1, value); }
		}
		[Display(Name = "Ticks Away From Line", Order = 2, GroupName = "Institution Line")]
		public int TicksAwayFromInstitutionLine
		{
			get { return nTicksAwayFromInstitutionLine; }
			set { nTicksAwayFromInstitutionLine = Math.Max(1, value); }
		}
		[PropertyEditor("NinjaTrader.Gui.Tools.FilePathPicker", Filter="Wav Files (*.wav)|*.wav")]
		[Display(Name = "Institution Line Alert sound", Order = 4, GroupName = "Institution Line")]
		public string sInstitutionLineSoundFile
		{ get; set;}
		#endregion

		#region Plots
		/// <summary>
		/// Plot 0: the 400-period average as copied onto primary bars. The foundation alert reads
		/// it back.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		public Series<double> ChangeOver
		{
			get { return Values[0]; }
		}
		
		/// <summary>
		/// Plot 1: the 800-period average on primary bars, read back by the institution alert.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		public Series<double> InstitutionLine
		{
			get { return Values[1]; }
		}
		#endregion
	#endregion
	}
}
