// Stand-in for the Graph and Chart asset (ChartAndGraph): bar and graph charts that keep the data
// they are given (categories, groups, values, points, axis divisions, label format); nothing is
// drawn. The chart prefabs' own category lists are not here: a graph category is made when first
// used. A bar value needs its category and group added first, as in the asset.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ChartAndGraph
{
    public abstract class AnyChart : MonoBehaviour { }

    public class BarData
    {
        readonly List<string> categories = new List<string>();
        readonly List<string> groups = new List<string>();
        readonly Dictionary<(string, string), double> values = new Dictionary<(string, string), double>();
        readonly Dictionary<string, Material> materials = new Dictionary<string, Material>();

        public bool AutomaticMaxValue { get; set; } = true;
        public double MaxValue { get => AutomaticMaxValue ? (values.Count == 0 ? 0 : values.Values.Max()) : maxValue; set => maxValue = value; }
        double maxValue;
        public int TotalCategories => categories.Count;

        public void AddCategory(string category, Material material)
        {
            if (categories.Contains(category)) throw new ArgumentException("A category named " + category + " already exists");
            categories.Add(category);
            materials[category] = material;
        }
        public void AddGroup(string group)
        {
            if (groups.Contains(group)) throw new ArgumentException("A group named " + group + " already exists");
            groups.Add(group);
        }
        public void ClearGroups() { groups.Clear(); values.Clear(); }
        public void ClearValues() => values.Clear();

        public void SetValue(string category, string group, double amount)
        {
            if (!categories.Contains(category)) throw new ArgumentException("No such category " + category);
            if (!groups.Contains(group)) throw new ArgumentException("No such group " + group);
            values[(category, group)] = amount;
        }
        public double GetValue(string category, string group) => values.TryGetValue((category, group), out var v) ? v : 0;
        /// <summary>"category=value ..." in category order (values of several groups joined by '/').</summary>
        public override string ToString() => string.Join(" ", categories.Select(c =>
            c + "=" + string.Join("/", groups.Select(g => GetValue(c, g).ToString("0.##", System.Globalization.CultureInfo.InvariantCulture)))));
    }

    public abstract class BarChart : AnyChart
    {
        public class BarEventArgs
        {
            public BarEventArgs(string category, string group, double value) { Category = category; Group = group; Value = value; }
            public string Category { get; }
            public string Group { get; }
            public double Value { get; }
        }

        public BarData DataSource { get; } = new BarData();
    }

    public class CanvasBarChart : BarChart { }
    public class WorldSpaceBarChart : BarChart { }

    public class GraphData
    {
        readonly Dictionary<string, List<(double x, double y)>> categories = new Dictionary<string, List<(double, double)>>();
        int batch;

        public void StartBatch() => batch++;
        public void EndBatch() => batch = Math.Max(0, batch - 1);

        public void ClearCategory(string category) => Points(category).Clear();
        public void AddPointToCategory(string category, double x, double y) => Points(category).Add((x, y));
        public void AddPointToCategory(string category, DateTime x, double y)
            => AddPointToCategory(category, (x.ToUniversalTime() - DateTime.UnixEpoch).TotalSeconds, y);

        /// <summary>"category: y y ..." for each category, points in order.</summary>
        public override string ToString() => string.Join("; ", categories.Select(c =>
            c.Key + ": " + string.Join(" ", c.Value.Select(p => p.y.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture)))));

        List<(double x, double y)> Points(string category)
        {
            if (!categories.TryGetValue(category, out var points)) categories[category] = points = new List<(double, double)>();
            return points;
        }
    }

    public abstract class GraphChartBase : AnyChart
    {
        public GraphData DataSource { get; } = new GraphData();
    }

    public class GraphChart : GraphChartBase { }
    public class WorldSpaceGraphChart : GraphChartBase { }
    public class GraphAnimation : MonoBehaviour { }

    public class ChartDivisionInfo { public int Total { get; set; } = 3; }
    public class VerticalAxis : MonoBehaviour { public ChartDivisionInfo MainDivisions { get; } = new ChartDivisionInfo(); }

    public class TextFormatting { public string Prefix { get; set; } = ""; }
    public class ItemLabels : MonoBehaviour
    {
        public TextFormatting TextFormat { get; } = new TextFormatting();
        public int FontSize { get; set; } = 14;
    }
}
