/*
 * Mirrors the profile's soft and hard currency in the UI. While enabled it listens to
 * ProfileModel.CurrencyChangedEvent. For each amount that changed, it pulses the matching icon
 * animator and starts that number text counting toward the new value.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrencyView : MonoBehaviour
{
    [SerializeField]
    private AnimatedNumberText m_softCurrencyAnimatedNumberText;
    [SerializeField]
    private AnimatedNumberText m_hardCurrencyAnimatedNumberText;

    [SerializeField]
    private Animator m_currencySoftIcon;
    [SerializeField]
    private Animator m_currencyHardIcon;
    [SerializeField]
    private Text m_currencySoftText;
    [SerializeField]
    private Text m_currencyHardText;

    /// <summary>
    /// Both start at 0, so a first event that carries 0 for a currency does not animate it.
    /// </summary>
    private int m_currencySoft;
    private int m_currencyHard;

    private void OnEnable()
    {
        ProfileModel.CurrencyChangedEvent += UpdateView;
    }

    private void OnDisable()
    {
        ProfileModel.CurrencyChangedEvent -= UpdateView;
    }

    /// <summary>
    /// Animates only the currencies whose value differs from the last one received (the shown text
    /// may be mid-count), so repeated events with unchanged values do nothing.
    /// </summary>
    private void UpdateView(int currencySoft, int currencyHard)
    {
        if (m_currencySoft != currencySoft)
        {
            m_currencySoft = currencySoft;
            // "GrowScale" names a trigger parameter that the icon's Animator controller is
            // expected to have.
            m_currencySoftIcon.SetTrigger("GrowScale");
            m_softCurrencyAnimatedNumberText.StartReachingNextValue(currencySoft, 1f);
        }
        if (m_currencyHard != currencyHard)
        {
            m_currencyHard = currencyHard;
            m_currencyHardIcon.SetTrigger("GrowScale");
            m_hardCurrencyAnimatedNumberText.StartReachingNextValue(currencyHard, 1f);
        }
    }
}
