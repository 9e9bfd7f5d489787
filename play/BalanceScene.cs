/*
 * Builds the Balance scene from code: a canvas holding a DebugTest component, a yacht dropdown,
 * four labelled sliders, a speed graph and a hidden acceleration graph, and Refresh, Save and
 * Switch buttons. The objects DebugTest works with are handed to it through SceneKit.Set by field
 * name, so those strings must match its fields. Slider configures each slider and routes its
 * changes to a SliderTextChange method. Series adds, to each series it creates, a SeriesText that
 * rewrites a one-line summary of that series every frame.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Balance scene: DebugTest with the yacht dropdown, its sliders, the speed and acceleration graphs and buttons.
/// </summary>
public static class BalanceScene
{
    public static void Build()
    {
        Transform canvas = SceneKit.Go("Canvas").transform;
        DebugTest debug = SceneKit.Add<DebugTest>(SceneKit.Go("DebugTest", canvas));
        Dropdown yachts = SceneKit.Add<Dropdown>(SceneKit.Go("Yacht", canvas));
        yachts.captionText = SceneKit.Text("Label", yachts.transform);
        SceneKit.Add<YachtDropdownChange>(yachts.gameObject);
        // Maximum speed runs from 20 to 150 in fractional steps and starts at 60; the distance
        // slider below starts at the top of its 100–500 range.
        Slider speed = Slider(canvas, "MaxSpeed", 20f, 150f, 60f, false, s => s.ChangeMaxSpeed());
        Slider acceleration = Slider(canvas, "MaxAcceleration", 0f, 5f, 2f, false, s => s.ChangeMaxAcceleration());
        Slider distance = Slider(canvas, "Distance", 100f, 500f, 500f, false, s => s.ChangeDistance());
        // Only the waves slider passes true, which both snaps it to whole numbers and marks its
        // label as the wave slider.
        Slider waves = Slider(canvas, "Waves", 0f, 10f, 4f, true, s => s.ChangeNumberOfWaves());
        GameObject speedGraph = SceneKit.Go("SpeedGraph", canvas);
        // The acceleration graph starts inactive, so the speed graph is the one seen first.
        GameObject accelerationGraph = SceneKit.Go("AccelerationGraph", canvas, false);
        SceneKit.Set(debug, "m_speedGraph", speedGraph);
        SceneKit.Set(debug, "m_accelerationGraph", accelerationGraph);
        SceneKit.Set(debug, "m_graphOfSuccessSpeed", Series(speedGraph, "Awesome", "km/h"));
        SceneKit.Set(debug, "m_graphOfFailedSpeed", Series(speedGraph, "Late", "km/h"));
        SceneKit.Set(debug, "m_graphOfWaves", Series(speedGraph, "Waves", "km/h"));
        SceneKit.Set(debug, "m_graphOfSuccessAcceleration", Series(accelerationGraph, "Awesome", "m/s2"));
        SceneKit.Set(debug, "m_graphOfFailedAcceleration", Series(accelerationGraph, "Late", "m/s2"));
        SceneKit.Set(debug, "m_refreshBtn", SceneKit.Button("Refresh", canvas));
        SceneKit.Set(debug, "m_saveBtn", SceneKit.Button("Save", canvas));
        // The array order is speed, acceleration, distance, waves.
        SceneKit.Set(debug, "m_sliders", new[] { speed, acceleration, distance, waves });
        SceneKit.Button("Switch", canvas, debug.SwitchGraph);
    }

    private static Slider Slider(Transform parent, string name, float min, float max, float value, bool whole, System.Action<SliderTextChange> onChange)
    {
        Slider slider = SceneKit.Add<Slider>(SceneKit.Go(name, parent));
        slider.minValue = min;
        slider.maxValue = max;
        slider.wholeNumbers = whole;
        // The value is set after the range and step, so Unity clamps and rounds it against the
        // final settings. The listener is only added further down, so this initial value does not
        // trigger onChange.
        slider.value = value;
        SliderTextChange label = SceneKit.Add<SliderTextChange>(slider.gameObject);
        SceneKit.Set(label, "m_label", SceneKit.Text("Value", slider.transform));
        SceneKit.Set(label, "m_isWaveSlider", whole);
        // The slider's new value is ignored; the callback is given the label component and works
        // from that.
        slider.onValueChanged.AddListener(v => onChange(label));
        return slider;
    }

    private static WMG_Series Series(GameObject graph, string name, string unit)
    {
        WMG_Series series = SceneKit.Add<WMG_Series>(SceneKit.Go(name, graph.transform));
        SeriesText view = SceneKit.Add<SeriesText>(series.gameObject);
        view.series = series;
        view.unit = unit;
        view.text = SceneKit.Add<Text>(series.gameObject);
        return series;
    }
}

/// <summary>
/// What the graph draws, as a line: the series' point count and its last point (race time, value).
/// </summary>
public class SeriesText : MonoBehaviour
{
    public WMG_Series series;
    public string unit;
    public Text text;

    private void LateUpdate()
    {
        int count = series.pointValues.Count;
        // An empty series is shown as zero points with a (0, 0) last point, instead of indexing
        // past the end of the list.
        Vector2 last = count > 0 ? series.pointValues[count - 1] : Vector2.zero;
        // Invariant culture keeps '.' as the decimal separator whatever the device locale. For
        // example, three points ending at (12.34, 56.789) print "3 points, last at 12.3 s: 56.79
        // km/h".
        text.text = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} points, last at {1:0.0} s: {2:0.00} {3}", count, last.x, last.y, unit);
    }
}
