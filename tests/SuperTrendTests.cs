/*
 * Drives SuperTrend over five fixed bars with AtrPeriod 2 and Digit 1. Start builds and
 * initialises an indicator, then replays the first bars. Feed appends one more bar, updates, and
 * returns the Supertrend line.
 */
using System.Linq;
using Runtime.Script;
using Xunit;

public class SuperTrendTests
{
    // AtrPeriod 2, Digit 1: an uptrend that holds its lower band at 9 (not 8), a close below it, then above 11.
    private static readonly double[][] Bars =
        { new[] { 10.0, 11, 9, 10 }, new[] { 10.0, 12, 10, 11 }, new[] { 11.0, 11, 9, 10 }, new[] { 10.0, 10, 6, 7 }, new[] { 7.0, 13, 7, 12 } };

    private static SuperTrend.SuperTrend Start(int bars, bool cloud = true)
    {
        var indicator = new SuperTrend.SuperTrend { AtrPeriod = 2, Digit = 1, IsCheckedCloud = cloud };
        indicator.Init();
        for (var bar = 0; bar < bars; bar++)
            Feed(indicator, bar);
        return indicator;
    }

    private static double Feed(SuperTrend.SuperTrend indicator, int bar, TickStatus args = TickStatus.Historical)
    {
        indicator.HistoryDataSeries.Add(Bars[bar]);
        indicator.Update(args);
        return indicator.Lines["Supertrend"].GetValue();
    }

    [Fact]
    public void LineRatchetsAndFlips()
    {
        var indicator = Start(0);
        // The stub ATR's true ranges are 2, 2, 2, 4 and 6, so ATR is 2, 2, 3 and 5 from the second
        // bar on. The expected values match (high+low)/2 minus or plus ATR: 11-2=9, then 10-2=8
        // held at 9, then 8+3=11 after close 7, then 10-5=5 after close 12.
        Assert.Equal(new[] { double.NaN, 9, 9, 11, 5 }, Enumerable.Range(0, 5).Select(bar => Feed(indicator, bar)));
    }

    [Fact]
    public void CloudSpansLineToOpenOnlyWhenChecked()
    {
        var cloud = Start(4).Clouds["SupertrendCloud"];
        // After bar 3, the cloud spans the line's 11 down to that bar's open, 10.
        Assert.Equal((11.0, 10.0), (cloud.First, cloud.Second));
        Assert.True(double.IsNaN(Start(4, false).Clouds["SupertrendCloud"].First));
    }

    [Fact]
    public void TickChangesNothing()
    {
        // Bar 4 fed as a Tick leaves bar 3's 11, where Historical gives 5.
        Assert.Equal(11, Feed(Start(4), 4, TickStatus.Tick));
    }
}
