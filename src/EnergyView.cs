/*
 * Shows the player's energy count, progress bar and refill panel, driven by static events on
 * EnergyModel. Handlers are attached while the view is enabled and detached when it is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergyView : MonoBehaviour
{
    [SerializeField] private Text m_energyText;
    [SerializeField] private EnergyProgressBarController m_energyProgressBar;
    [SerializeField] private GameObject m_parentOfEnergyRefill;
    [SerializeField] private Button m_watchAdBtn;
    [SerializeField] private Button m_buyBtn;

    private void OnEnable()
    {
        // The static events hold references to this instance, so each subscription here must be
        // matched in OnDisable.
        EnergyModel.UpdateEnergyEvent += UpdateEnergy;
        EnergyModel.ShowEnergyRefillEvent += ShowEnergyRefill;
        EnergyModel.CloseEnergyRefillEvent += CloseEnergyRefill;
    }

    private void OnDisable()
    {
        EnergyModel.UpdateEnergyEvent -= UpdateEnergy;
        EnergyModel.ShowEnergyRefillEvent -= ShowEnergyRefill;
        EnergyModel.CloseEnergyRefillEvent -= CloseEnergyRefill;
    }

    public void UpdateEnergy(System.DateTime nextEnergyTime, int energyCurrentCount)
    {
        // Holding the capacity as a float makes the next division fractional: a count of 3 with
        // capacity 5 gives 0.6, not 0.
        float target = StaticManager.DEFAULT_ENERGY_CAPACITY;

        float percent = energyCurrentCount / target;

        m_energyText.text = energyCurrentCount.ToString() + "/" + target.ToString();

        m_energyProgressBar.SetTarget(percent);
    }

    private void ShowEnergyRefill(bool isFullEnergy)
    {
        // With full energy the panel still opens, but neither refill option can be used.
        m_watchAdBtn.interactable = !isFullEnergy;
        m_buyBtn.interactable = !isFullEnergy;

        m_parentOfEnergyRefill.SetActive(true);
    }

    private void CloseEnergyRefill()
    {
        m_parentOfEnergyRefill.SetActive(false);
    }
}
