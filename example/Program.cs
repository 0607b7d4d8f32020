// The platform's part: feeds SuperTrend a CSV file's bars (open,high,low,close).
using System;
using System.Globalization;
using System.IO;
using Runtime.Script;

// Lines and Clouds start empty, so Init has to run before the loop: the name lookups below throw
// KeyNotFoundException for a name that has not been added.
var indicator = new SuperTrend.SuperTrend();
indicator.Init();
foreach (var line in File.ReadLines(args[0]))
{
    // Each CSV line must hold numbers in open,high,low,close order, parsed with invariant culture.
    // The bar is appended before Update, so Update sees it as offset 0.
    indicator.HistoryDataSeries.Add(Array.ConvertAll(line.Split(','), value => double.Parse(value, CultureInfo.InvariantCulture)));
    indicator.Update(TickStatus.Historical);
    var supertrend = indicator.Lines["Supertrend"].GetValue();
    var cloud = indicator.Clouds["SupertrendCloud"];
    // A NaN line value means no value was set, so the raw line prints alone.
    Console.WriteLine(double.IsNaN(supertrend) ? line : $"{line}  supertrend {supertrend:0.##}  cloud {cloud.First:0.##} to {cloud.Second:0.##}");
}
