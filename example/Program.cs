// Plays the engine's part for the chart script: takes the shared ChartConfig, points it at a
// bundle (the first argument, else example/chart.bundle) and prints what it loads.
using System;
using PriviZo.ThreeDChart;
using UnityEngine;

// Points the shared config at a bundle path. With no argument, the relative path resolves against
// the working directory.
ChartConfig config = ChartConfig.Instance;
config.AssetbundlePath = args.Length > 0 ? args[0] : "example/chart.bundle";
// A new GameObject gets its Transform first, so the ItemChart is its second component. Its
// transform later becomes the control's parent.
ItemChart chart = new GameObject("Chart").AddComponent<ItemChart>();
config.ChartList.Add(chart);
Console.WriteLine($"chartDepth {config.chartDepth}, defaultDrawAreaPadding {config.defaultDrawAreaPadding}, "
    + $"barPaddingPercent {config.barPaddingPercent}, tags {ChartConfig.ChartTag} {ChartConfig.ChartDataColumnTag} "
    + $"{ChartConfig.ChartControlTag}, colours {config.chartColors.Length}, charts {config.ChartList.Count}, "
    + $"IsChart3D {config.IsChart3D}, IsOpenedPPT {config.IsOpenedPPT}");

string NameOf(UnityEngine.Object obj)
{
    // UnityEngine.Object's == operator treats a destroyed object as null, so an asset that is
    // destroyed prints "missing" just like one that never loaded.
    return obj == null ? "missing" : obj.name;
}

Console.WriteLine($"ChartGradientMaterial: {NameOf(config.ChartGradientMaterial)}");
Console.WriteLine($"ChartGradientNoGlossMaterial: {NameOf(config.ChartGradientNoGlossMaterial)}");
Console.WriteLine($"ChartTextureMaterial: {NameOf(config.ChartTextureMaterial)}");
Console.WriteLine($"PieChartColorMaterial: {NameOf(config.PieChartColorMaterial)}");
Console.WriteLine($"LineChartColorMaterial: {NameOf(config.LineChartColorMaterial)}");
Console.WriteLine($"HistogramColorMaterial: {NameOf(config.HistogramColorMaterial)}");
Console.WriteLine($"AxisMaterial: {NameOf(config.AxisMaterial)}");
Console.WriteLine($"CursorTexture: {NameOf(ChartConfig.CursorTexture)}");

// The control is read once and kept, so the ReferenceEquals checks can show whether the config
// returns the same object before and after HideControl.
GameObject control = config.ControlObject;
Console.WriteLine($"ControlObject: {control.name}, ControlObject2: {config.ControlObject2.name}, "
    + $"same object {ReferenceEquals(control, config.ControlObject2)}");

// Adds a ChartControlBase and a parent so that the line printed after HideControl shows what it
// changes.
control.AddComponent<ChartControlBase>();
control.transform.parent = chart.transform;
config.HideControl();
// Once the component is destroyed, GetComponent returns null, because MarkDestroyed removes the
// component from its GameObject's list.
Console.WriteLine($"After HideControl: active {config.ControlObject.activeSelf}, "
    + $"parent {config.ControlObject.transform.parent != null}, "
    + $"ChartControlBase {config.ControlObject.GetComponent<ChartControlBase>() != null}, "
    + $"same object {ReferenceEquals(control, config.ControlObject)}");
