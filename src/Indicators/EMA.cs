#region Using declarations
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Windows.Media;
using System.Xml.Serialization;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.Gui;
using NinjaTrader.Gui.Chart;
using NinjaTrader.NinjaScript;
using NinjaTrader.Core.FloatingPoint;
using NinjaTrader.NinjaScript.Indicators;
#endregion

namespace NinjaTrader.NinjaScript.Indicators
{
	/// <summary>
	/// The exponential moving average (EMA) is a type of moving average that is
	/// similar to a simple moving average, except that more weight is given
	/// to the latest data.
	/// </summary>
	
	public class EMA : Indicator
	{
		/// <summary>
		/// Smoothing weights. The first weighs the new input and the second weighs the prior EMA
		/// value.
		/// </summary>
		private double constant1;
		private double constant2;
		protected override void OnStateChange()
		{
			if (State == State.SetDefaults)
			{
				Description					= NinjaTrader.Custom.Resource.NinjaScriptIndicatorDescriptionEMA;
				Name						= NinjaTrader.Custom.Resource.NinjaScriptIndicatorNameEMA;
				IsOverlay					= true;
				IsSuspendedWhileInactive	= true;
				Period = 14;
				AddPlot(Brushes.Goldenrod, NinjaTrader.Custom.Resource.NinjaScriptIndicatorNameEMA);
			}
			else if(State == State.Configure)
			{				
				// Weight is 2/(1+Period). With Period 14, constant1 is about 0.1333 and constant2
				// about 0.8667.
				constant1 = 2.0 / (1 + Period);
				constant2 = 1 - 2.0 / (1 + Period);
			}
		}
		protected override void OnBarUpdate()
		{
			// The first bar seeds the EMA with the raw input, since there is no prior value to
			// blend.
			Value[0] = CurrentBar == 0 ? Input[0] : Input[0] * constant1 + constant2 * Value[1];
		}
		#region Properties
		[Range(1, int.MaxValue), NinjaScriptProperty]
		[Display(ResourceType = typeof(NinjaTrader.Custom.Resource), Name = "Period", GroupName = "NinjaScriptParameters", Order = 0)]
		public int Period
		{ get; set; }
		#endregion
	}

	public partial class Indicator
	{
		private readonly Dictionary<Tuple<int, Series<double>>, EMA> cacheEMA = new Dictionary<Tuple<int, Series<double>>, EMA>();

		/// <summary>
		/// The EMA with this period over the current Input. It is made once for each period and
		/// input, so a repeated call returns the same instance.
		/// </summary>
		public EMA EMA(int period)
		{
			Tuple<int, Series<double>> key = Tuple.Create(period, Input);
			EMA ema;
			if (!cacheEMA.TryGetValue(key, out ema))
			{
				cacheEMA[key] = ema = new EMA { Period = period };
				ema.SetInput(Input);
			}
			return ema;
		}
	}
}
