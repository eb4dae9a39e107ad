/*
 * Defines an internal enumeration with two values, Time and Price, which by default numbering are
 * 0 and 1.
 */
using System.Xml.Serialization;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.Gui;
using NinjaTrader.Gui.Chart;
using NinjaTrader.NinjaScript;
using NinjaTrader.Core.FloatingPoint;
using NinjaTrader.NinjaScript.DrawingTools;


namespace NinjaTrader.NinjaScript.DrawingTools
{
    internal enum RegionHighlightMode
    {
        Time,
        Price	
    }
}
