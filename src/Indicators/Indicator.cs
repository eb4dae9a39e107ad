#region Using declarations
using NinjaTrader.NinjaScript;
#endregion

namespace NinjaTrader.NinjaScript.Indicators
{
	/// <summary>
	/// The base of this project's indicators, on the host's script base. Each indicator that
	/// other scripts call adds its method here, as EMA does.
	/// </summary>
	public abstract partial class Indicator : IndicatorBase
	{
	}
}
