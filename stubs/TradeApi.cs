// A stand-in for the trading platform's script API: only what SuperTrend uses. It keeps values, draws nothing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Runtime.Script;
using TradeApi.Chart;
using TradeApi.History;

namespace Runtime.Script
{
    public enum TickStatus { Historical, Tick }

    public class Credentials
    {
        public DateTime DateOfCreation, ExpirationDate;
        public string Password, ProjectName;
    }
}

namespace TradeApi.History
{
    public enum PriceType { Open, High, Low, Close }

    // The bars, oldest first, each { open, high, low, close }; offset 0 is the newest.
    public class HistoricalData : List<double[]>
    {
        public double GetValue(PriceType type, int offset = 0) => this[this.Count - 1 - offset][(int)type];
    }
}

namespace TradeApi.Chart
{
    public enum GradientMode { MinMax }

    public class Line
    {
        private double _value = double.NaN;
        public Color Color;

        public void SetValue(double value) => this._value = value;

        public double GetValue() => this._value;
    }

    public class Cloud
    {
        public double First = double.NaN, Second = double.NaN;

        public void Set(double first, double second) => (this.First, this.Second) = (first, second);
    }

    public class Lines : Dictionary<string, Line>
    {
        public void Set(string name) => this[name] = new Line();
    }

    public class Clouds : Dictionary<string, Cloud>
    {
        public void Set(string name, GradientMode mode, Color first, Color second) => this[name] = new Cloud();
    }
}

namespace TradeApi.Indicators
{
    public abstract class IndicatorBuilder
    {
        public Credentials Credentials = new Credentials();
        public Lines Lines = new Lines();
        public Clouds Clouds = new Clouds();
        public bool SeparateWindow;
        public IndicatorsManager IndicatorsManager = new IndicatorsManager();
        public HistoricalData HistoryDataSeries = new HistoricalData();

        public abstract void Init();

        public abstract void Update(TickStatus args);
    }

    // The built-in indicators stand on the manager itself.
    public class IndicatorsManager
    {
        public IndicatorsManager BuildIn => this;

        public BuildInIndicator ATR(HistoricalData data, int period) => new BuildInIndicator(data, period);
    }

    public class BuildInIndicator(HistoricalData data, int period)
    {
        public double GetValue(int offset = 0) => Enumerable.Range(offset, period).Average(this.TrueRange);

        // The bar's range widened to the previous close; the oldest bar's own leaves high - low.
        private double TrueRange(int offset)
        {
            var close = data.GetValue(PriceType.Close, Math.Min(offset + 1, data.Count - 1));
            return Math.Max(data.GetValue(PriceType.High, offset), close) - Math.Min(data.GetValue(PriceType.Low, offset), close);
        }
    }
}
