/*
 * Exposes one static profile model, built from the player data file name, and connects it to
 * events raised by the shop, upgrade, energy, experience and map models. OnEnable adds the
 * handlers and OnDisable removes them, so the profile reacts to these events only while this
 * component is enabled. Awake keeps the component alive across scene loads.
 */
using UnityEngine;

public class ProfileController : MonoBehaviour
{
    /// <summary>
    /// This static initializer builds the model before its first use, so Instance is usable before
    /// any ProfileController exists or wakes.
    /// </summary>
    private static ProfileModel m_instance = new ProfileModel(StaticManager.FILE_NAME_OF_PLAYER_DATA);

    public static ProfileModel Instance { get { return m_instance; } }

    private void OnEnable()
    {
        ShopModel.YachtPurchaseEvent += m_instance.YachtPurchaseById;
        UpgradeModel.UpgradePurchaseEvent += m_instance.UpgradePurchaseById;
        ShopModel.YachtActiveEvent += m_instance.SetActiveYacht;

        EnergyModel.UpdateEnergyEvent += m_instance.SetEnergy;
        ExperienceModel.AddNewLevelEvent += m_instance.AddNewLevel;
        EnergyModel.EnergyRefillPurchaseEvent += m_instance.EnergyRefillPurchase;
        MapModel.FinishOfZoneTimerEvent += m_instance.SetProductionTimesByNumber;
        MapModel.CollectCurrencyEvent += m_instance.CollectCurrencyByNumberOfZone;
        MapModel.StartUpgradeOfZoneEvent += m_instance.UpgradeStart;
        MapModel.FinishUpgradeOfZoneEvent += m_instance.UpgradeFinish;
        MapModel.CompleteUpgradeOfZoneEvent += m_instance.UpgradeComplete;
    }

    private void OnDisable()
    {
        // OnDisable removes every handler that OnEnable added, using the same method group, so
        // disabling and enabling again leaves one registration for each event.
        ShopModel.YachtPurchaseEvent -= m_instance.YachtPurchaseById;
        ShopModel.YachtActiveEvent -= m_instance.SetActiveYacht;
        UpgradeModel.UpgradePurchaseEvent -= m_instance.UpgradePurchaseById;

        EnergyModel.UpdateEnergyEvent -= m_instance.SetEnergy;
        ExperienceModel.AddNewLevelEvent -= m_instance.AddNewLevel;
        EnergyModel.EnergyRefillPurchaseEvent -= m_instance.EnergyRefillPurchase;
        MapModel.FinishOfZoneTimerEvent -= m_instance.SetProductionTimesByNumber;
        MapModel.CollectCurrencyEvent -= m_instance.CollectCurrencyByNumberOfZone;
        MapModel.StartUpgradeOfZoneEvent -= m_instance.UpgradeStart;
        MapModel.FinishUpgradeOfZoneEvent -= m_instance.UpgradeFinish;
        MapModel.CompleteUpgradeOfZoneEvent -= m_instance.UpgradeComplete;
    }

    private void Awake()
    {
        DontDestroyOnLoad(this);
    }
}
