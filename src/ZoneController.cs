/*
 * Builds a ZoneModel from seven per-zone profile records, covering production times, levels, race
 * progress, produced resources and upgrade state. The zone list and stage-index lookups are passed
 * on to that model. LoadZones must run before either lookup, since both read m_model.
 */
using UnityEngine;

public class ZoneController : MonoBehaviour
{
    private static ZoneController m_instance;
    private ZoneModel m_model;

    public static ZoneController Instance
    {
        get
        {
            return m_instance;
        }
    }

    public void Awake()
    {
        if (m_instance != null)
        {
            Debug.LogError("Dublication of Singleton");
            Destroy(this.gameObject);
        }
        else
        {
            m_instance = this;
        }
    }

    public void LoadZones()
    {
        // The profile values are read at this call only, and their order must match the ZoneModel
        // constructor's parameters.
        m_model = new ZoneModel(ProfileController.Instance.LastProductionTimesForEachZone,
                              ProfileController.Instance.LevelsForEachZone,
                              ProfileController.Instance.SingleRaceProgress,
                              ProfileController.Instance.ProducedResourcesForEachZone,
                              ProfileController.Instance.UpgradeFinishedForEachZone,
                              ProfileController.Instance.UpgradeCompletedForEachZone,
                              ProfileController.Instance.FinishUpgradeTimesForEachZone);
    }

    public MapZone[] GetListOfZone()
    {
        return m_model.GetListOfZone();
    }

    /// <summary>
    /// zoneIndex goes to the model unchecked, so its range is whatever the model's zone list
    /// allows.
    /// </summary>
    public int GetZoneStageIndex(int zoneIndex)
    {
        return m_model.GetZoneStageIndex(zoneIndex);
    }
}
