/*
 * Declares the SuperTrend indicator's settings and the private fields that hold its ATR source,
 * band values and trend direction. As instance fields, they keep their values from one Update call
 * to the next.
 */
namespace SuperTrend
{
    using System.Drawing;
    using TradeApi.Indicators;

    public partial class SuperTrend
    {
        private BuildInIndicator _atr;
        private double _up, _down, _prevDown, _prevUp;
        private int _currTrend, _prevTrend;

        public int AtrPeriod { get; set; }

        public double Digit { get; set; }

        public bool IsCheckedCloud { get; set; }

        public Color UpTrendColor { get; set; }

        public Color DownTrendColor { get; set; }
    }
}
