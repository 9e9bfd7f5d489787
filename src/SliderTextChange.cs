/*
 * Shows the Slider on this GameObject in a Text label with one decimal and copies its value into
 * DebugTest.Instance settings through public handlers. A wave slider also pushes its value once at
 * Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderTextChange : MonoBehaviour {

    [SerializeField] private Text m_label = null;

    [SerializeField] private bool m_isWaveSlider = false;

    Slider m_slider;

    void Awake () {
        m_slider = GetComponent<Slider> ();

        m_slider.onValueChanged.AddListener ((value) => { 
            ValueChangeCheck ();

        });
        // Runs once directly so the label shows the starting value before any change fires.
        ValueChangeCheck ();
    }

    void Start () {
        if (m_isWaveSlider) {
            ChangeNumberOfWaves ();
        }
    }

    public void ValueChangeCheck () {
        m_label.text = m_slider.value.ToString ("0.0");
    }

    public void ChangeDistance () {
        DebugTest.Instance.Distance = m_slider.value;
    }

    public void ChangeMaxAcceleration () {
        DebugTest.Instance.MaxAcceleration = m_slider.value;
    }

    public void ChangeMaxSpeed () {
        DebugTest.Instance.MaxSpeed = m_slider.value;
    }

    public void ChangeNumberOfWaves () {
        // The cast truncates toward zero, so 3.7 becomes 3 waves.
        DebugTest.Instance.NumberOfWaves = (int) m_slider.value;
    }
}
