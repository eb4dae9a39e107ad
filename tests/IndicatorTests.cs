/*
 * Checks the indicators against hand-worked results by feeding them bars built in memory and
 * reading back the plots, bar brushes, drawings and sounds that the base keeps. The tests of
 * DalvaVel call Run, which skips the licence check, while Apply first asks the licence server.
 * Settings are set through the same conversion and validation as the command line, and through
 * XmlSerializer.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Windows.Media;
using System.Xml.Serialization;
using NinjaTrader.Data;
using NinjaTrader.NinjaScript;
using NinjaTrader.NinjaScript.Indicators;
using NinjaTrader.NinjaScript.Indicators.OBVIVAN;
using Xunit;

public class IndicatorTests
{
	// One bar a minute from the given time, each (open, close) with its high and low at them.
	private static Bars MakeBars(DateTime first, params (double Open, double Close)[] prices)
	{
		Bars bars = new Bars();
		for (int i = 0; i < prices.Length; i++)
			bars.Add(first.AddMinutes(i), prices[i].Open, Math.Max(prices[i].Open, prices[i].Close), Math.Min(prices[i].Open, prices[i].Close), prices[i].Close);
		return bars;
	}

	private static readonly DateTime Start = new DateTime(2026, 3, 2, 9, 30, 0);
	private static readonly (double, double) Up = (100, 102), Down = (102, 101);

	[Fact]
	public void EMASeedsWithTheFirstCloseThenWeighsEachClose()
	{
		EMA ema = new EMA { Period = 3 };
		ema.Apply(0.25, MakeBars(Start, (10, 10), (12, 12), (11, 11), (15, 15)));
		// The expected values use a weight of 2/(3+1) = 0.5: first 10, then 12·0.5+10·0.5 = 11,
		// then 11, then 15·0.5+11·0.5 = 13.
		Assert.Equal(new double[] { 10, 11, 11, 13 }, Enumerable.Range(0, 4).Select(ema.Value.GetValueAt));
	}

	[Fact]
	public void PeriodBelowOneIsRefusedWithItsName()
	{
		EMA ema = new EMA();
		// SetProperty validates before it sets the property, so the refused 0 leaves Period at 14.
		Assert.Contains("Period", Assert.Throws<ValidationException>(() => Example.Program.SetProperty(ema, "Period=0")).Message);
		Assert.Equal(14, ema.Period);
	}

	[Fact]
	public void LinesAreTheMinuteEMAsSeenUpToEachBar()
	{
		double[] closes = { 100, 101, 103, 102, 104, 107, 105, 106, 108, 104 };
		Bars minutes = MakeBars(Start, closes.Select(close => (close, close)).ToArray());
		DalvaVel dalva = new DalvaVel { FoundationLineWidth = 0, DisplayInstitutionLine = false };
		// Each primary bar falls 30 seconds after the matching minute bar, so Run hands minute bar
		// i to the script before primary bar i.
		dalva.Run(0.25, MakeBars(Start.AddSeconds(30), Enumerable.Repeat(Up, closes.Length).ToArray()), minutes);

		double ema400 = closes[0], ema800 = closes[0];
		for (int bar = 1; bar < closes.Length; bar++)
		{
			ema400 = closes[bar] * 2.0 / 401 + ema400 * (1 - 2.0 / 401);
			ema800 = closes[bar] * 2.0 / 801 + ema800 * (1 - 2.0 / 801);
			if (bar < 3)
				continue;
			Assert.Equal(ema400, dalva.ChangeOver.GetValueAt(bar), 9);
			Assert.Equal(ema800, dalva.InstitutionLine.GetValueAt(bar), 9);
		}
		// EMA(400) must return the same instance on every call.
		Assert.Same(dalva.EMA(400), dalva.EMA(400));
		Assert.Equal(1, dalva.Plots[0].Width);
		Assert.Same(Brushes.Gold, dalva.Plots[0].Brush);
		Assert.Same(Brushes.Transparent, dalva.Plots[1].Brush);
	}

	[Fact]
	public void AnAddedSeriesWithNoBarsStopsTheScript()
	{
		// With only the primary series given, bars.Length is 1, so Run throws with addedSeries[0],
		// which AddDataSeries wrote as "1 Minute".
		Assert.Contains("1 Minute", Assert.Throws<InvalidOperationException>(() => new DalvaVel().Run(0.25, MakeBars(Start, Up))).Message);
	}

	[Fact]
	public void ReversalsArePaintedAndMarkedAndOnlyHigherLowsDrawTheRay()
	{
		DalvaVel dalva = new DalvaVel();
		// The empty added series never has a next time, so Run steps only the primary bars.
		dalva.Run(0.25, MakeBars(Start, Up, Up, Up, (103, 102), (102, 103), Down, (102.5, 103.5), Down, (103, 104), Down, (102, 103)), new Bars());

		Assert.Null(dalva.BarBrushes.GetValueAt(2));
		Assert.Same(Brushes.Yellow, dalva.BarBrushes.GetValueAt(3));
		Assert.Same(Brushes.White, dalva.BarBrushes.GetValueAt(4));
		// 103.25 is bar 3's high of 103 plus the 0.25 tick, and 101.75 below it is bar 4's low of
		// 102 less the tick.
		Assert.Equal(103.25, dalva.DrawObjects["Dot3"].Anchors[0].Price);
		Assert.Same(Brushes.AliceBlue, dalva.DrawObjects["Dot3"].Brush);
		Assert.Equal(101.75, dalva.DrawObjects["Dot4"].Anchors[0].Price);
		Assert.Same(Brushes.Yellow, dalva.DrawObjects["Dot4"].Brush);
		// Lows 102, 102.5, 103 and then 102: the ray from bar 6 to bar 8 replaced the one from
		// bar 4 to bar 6, and the lower low at bar 10 drew none.
		Assert.Equal(new[] { (Start.AddMinutes(6), 102.25), (Start.AddMinutes(8), 102.75) }, dalva.DrawObjects["UpTrendLine"].Anchors);
	}

	[Fact]
	public void AlertRingsAreCappedUntilPriceLeavesTheZone()
	{
		DalvaVel dalva = new DalvaVel { PlayFoundationLineAlert = true, NumberOfFoundationLineRings = 2 };
		// All four minute bars come before the first primary bar, which starts four minutes later.
		Bars minutes = MakeBars(Start, (100, 100), (100, 100), (100, 100), (100, 100));
		// Every bar is checked, reversal or not: bars 3 and 4 ring, 5 leaves the zone, 6 and 7 ring.
		dalva.Run(0.25, MakeBars(Start.AddMinutes(4), Up, Up, Up, Up, Up, (111, 110), Up, Up, Up), minutes);
		Assert.Equal(Enumerable.Repeat(dalva.sFoundationLineSoundFile, 4), dalva.SoundsPlayed);
	}

	[Fact]
	public void SavedSettingsKeepColourAndWidth()
	{
		XmlSerializer serializer = new XmlSerializer(typeof(DalvaVel));
		StringWriter saved = new StringWriter();
		serializer.Serialize(saved, new DalvaVel { FoundationLineColor = Brushes.White, InstitutionLineWidth = 4 });
		DalvaVel restored = (DalvaVel)serializer.Deserialize(new StringReader(saved.ToString()));
		// The restored brush is a new object, so the test compares its colour and not the
		// instance.
		Assert.Equal(Brushes.White.Color, restored.FoundationLineColor.Color);
		Assert.Equal(4, restored.InstitutionLineWidth);
	}

	[Fact]
	public void TheLicenceServerRefusesDalvaVelBeforeAnyBar()
	{
		DalvaVel dalva = new DalvaVel();
		// Apply asks the licence server before Run adds any series, and the server grants nothing,
		// so BarsArray stays empty and the script ends in Terminated.
		string message = Assert.Throws<InvalidOperationException>(() => dalva.Apply(0.25, MakeBars(Start, Up, Up, Up, Up), MakeBars(Start, Up))).Message;
		Assert.Contains("ABC123SingleIndicator", message);
		Assert.Contains("ABC123Trader", message);
		Assert.Equal(State.Terminated, dalva.State);
		Assert.Empty(dalva.BarsArray);
	}
}
