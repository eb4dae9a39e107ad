// Stand-in for the host's data types: the bars that it hands a script and the series that a
// script reads and writes by bars ago.
using System;
using System.Collections.Generic;

namespace NinjaTrader.Data
{
	public enum BarsPeriodType
	{
		Minute
	}

	/// <summary>
	/// One series of bars and the bar that the host has reached in it (-1 before the first).
	/// </summary>
	public class Bars
	{
		public readonly NinjaTrader.NinjaScript.Series<DateTime> Time;
		public readonly NinjaTrader.NinjaScript.Series<double> Open, High, Low, Close;
		internal int CurrentBar = -1;

		public Bars() : this(new List<double>())
		{
		}

		// A hosted script's bars: Close shares its input's values and counts its own bars.
		internal Bars(List<double> closes)
		{
			Time	= new NinjaTrader.NinjaScript.Series<DateTime>(new List<DateTime>(), () => CurrentBar);
			Open	= new NinjaTrader.NinjaScript.Series<double>(new List<double>(), () => CurrentBar);
			High	= new NinjaTrader.NinjaScript.Series<double>(new List<double>(), () => CurrentBar);
			Low		= new NinjaTrader.NinjaScript.Series<double>(new List<double>(), () => CurrentBar);
			Close	= new NinjaTrader.NinjaScript.Series<double>(closes, () => CurrentBar);
		}

		public void Add(DateTime time, double open, double high, double low, double close)
		{
			Time.values.Add(time);
			Open.values.Add(open);
			High.values.Add(high);
			Low.values.Add(low);
			Close.values.Add(close);
		}

		internal DateTime NextTime
		{
			get { return CurrentBar + 1 < Time.Count ? Time.GetValueAt(CurrentBar + 1) : DateTime.MaxValue; }
		}
	}
}

namespace NinjaTrader.NinjaScript
{
	/// <summary>
	/// Values by bar, indexed in bars ago from the bar that its clock gives: [0] is the current
	/// bar and [1] the one before.
	/// </summary>
	public class Series<T>
	{
		internal readonly List<T> values;
		private readonly Func<int> currentBar;

		internal Series(List<T> values, Func<int> currentBar)
		{
			this.values = values;
			this.currentBar = currentBar;
		}

		internal int CurrentBar
		{
			get { return currentBar(); }
		}

		public int Count
		{
			get { return values.Count; }
		}

		public T this[int barsAgo]
		{
			get { return GetValueAt(currentBar() - barsAgo); }
			set
			{
				int index = currentBar() - barsAgo;
				while (values.Count <= index)
					values.Add(default(T));
				values[index] = value;
			}
		}

		/// <summary>
		/// The value at a bar counted from the first bar, or the default where none was set.
		/// </summary>
		public T GetValueAt(int index)
		{
			return index < values.Count ? values[index] : default(T);
		}
	}
}
