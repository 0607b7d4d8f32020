/*
 * Computes a SuperTrend overlay on the price chart. Init builds the ATR that Update reads; on each
 * non-Tick update, Update derives upper and lower bands around the bar midpoint, flips the trend
 * when the close crosses the previous bar's opposite band, and plots the band that trails price.
 * Band and trend values carry over in fields between calls, so Init must run before Update.
 */
using TradeApi.Indicators;

namespace SuperTrend
{ 
    using System;
    using System.Drawing;
    using System.Linq;
    using Runtime.Script;
    using TradeApi.Chart;
    using TradeApi.History;



    public partial class SuperTrend : IndicatorBuilder
    {
        /// <summary>
        /// Sets the defaults: ATR period 10, Digit 3 as the ATR multiplier, and the cloud turned
        /// on. It also registers the plotted line and the cloud, both drawn on the main chart.
        /// </summary>
        public SuperTrend()
        {
            this.AtrPeriod = 10;
            this.Digit = 3;
            this.IsCheckedCloud = true;
            this.UpTrendColor = Color.CadetBlue;
            this.DownTrendColor = Color.OrangeRed;
            this.Credentials.DateOfCreation = new DateTime(2019, 7, 15);
            this.Credentials.ExpirationDate = DateTime.MinValue;
            this.Credentials.Password = "<password>";
            this.Credentials.ProjectName = "SUPERTREND";
            this.Lines.Set("Supertrend");
            this.Lines["Supertrend"].Color = Color.Blue;
            this.Clouds.Set("SupertrendCloud", GradientMode.MinMax, this.DownTrendColor, this.UpTrendColor);
            this.SeparateWindow = false;
        }

        public override void Init()
        {
            _atr = this.IndicatorsManager.BuildIn.ATR(this.HistoryDataSeries, this.AtrPeriod);
        }

        public override void Update(TickStatus args)
        {
            // Skips the bars that come before the ATR period is covered.
            if(this.HistoryDataSeries.Count < this.AtrPeriod)
                return;

            // Intra-bar ticks do nothing. Only non-Tick updates roll the values over and then
            // recompute them, so the _prev fields hold the previous bar's bands.
            if (args != TickStatus.Tick)
            {
                // The previous upper band goes into _prevDown and the previous lower band into
                // _prevUp; the trend tests below compare against these.
                _prevDown = _down;
                _prevUp = _up;
                _prevTrend = _currTrend;
            }
           
            if (args != TickStatus.Tick)
            {
                var hl2 = (this.HistoryDataSeries.GetValue(PriceType.High, 0) + this.HistoryDataSeries.GetValue(PriceType.Low, 0)) / 2;
                // For example, with high 110, low 100, ATR 2 and Digit 3, hl2 is 105, _down is 111
                // and _up is 99.
                _down = hl2 + this.Digit * _atr.GetValue(0);
                _up = hl2 - this.Digit * _atr.GetValue(0);
                if (this.HistoryDataSeries.GetValue(PriceType.Close, 0) > _prevDown)
                    _currTrend = 1;
                else if (this.HistoryDataSeries.GetValue(PriceType.Close, 0) < _prevUp)
                    _currTrend = -1;
                else _currTrend = _prevTrend;
                // While an uptrend continues, the lower band never falls. The upper band keeps the
                // same rule during a downtrend.
                if (_currTrend > 0 && _up < _prevUp && _currTrend <= _prevTrend) _up = _prevUp;
                if (_currTrend < 0 && _down > _prevDown && _currTrend >= _prevTrend) _down = _prevDown;
                // A trend of 0 or -1 plots the upper band.
                if (_currTrend == 1)
                    this.Lines["Supertrend"].SetValue(_up);
                else
                    this.Lines["Supertrend"].SetValue(_down);
                // The cloud fills between the plotted value and the bar's open.
                if (this.IsCheckedCloud)
                    this.Clouds["SupertrendCloud"].Set(this.Lines["Supertrend"].GetValue(),
                        this.HistoryDataSeries.GetValue(PriceType.Open));
            }
        }
    }
}
