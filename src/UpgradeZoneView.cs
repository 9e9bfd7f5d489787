/*
 * Shows the map zone upgrade preview with the current and next level, capacity and production
 * time. Clicking the upgrade button starts the upgrade of the previewed zone.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeZoneView : MonoBehaviour
{
    #region Variables
    [SerializeField] private GameObject m_upgradePreview;
    [SerializeField] private Text m_currentLevel;
    [SerializeField] private Text m_nextLevel;
    [SerializeField] private Text m_currentCapacity;
    [SerializeField] private Text m_nextCapacity;
    [SerializeField] private Text m_currentProducedTime;
    [SerializeField] private Text m_nextProducedTime;
    [SerializeField] private Button m_upgradeBtn;
    [SerializeField] private Text m_priceText;
    [SerializeField] private Button m_priceBtn;
    /// <summary>
    /// Set by each preview event, so the upgrade button acts on the zone from the last preview.
    /// </summary>
    private int m_numberOfZone;
    #endregion



    #region UnityMethods
    private void OnEnable()
    {
        MapModel.ShowUpgradePreviewEvent += SetDataForPreview;
        MapModel.CloseUpgradePreviewEvent += ClosePreview;
    }

    private void OnDisable()
    {
        MapModel.ShowUpgradePreviewEvent -= SetDataForPreview;
        MapModel.CloseUpgradePreviewEvent -= ClosePreview;
    }

    private void Start()
    {
        // The listener is added once in Start and reads m_numberOfZone at click time.
        m_upgradeBtn.onClick.AddListener(() =>
            StartOfZoneUpgrade());
    }
    #endregion



    #region Methods
    private void StartOfZoneUpgrade()
    {
        MapController.Instance.UpgradeZoneStart(m_numberOfZone);
    }

    private void SetDataForPreview(int numberOfZone, int priceUpgrade, bool interactable,
        int currentLevel, int nextLevel,
        int currentCapacity, int nextCapacity,
        float currentProducedTime, float nextProducedTime)
    {
        m_numberOfZone = numberOfZone;
        m_priceText.text = priceUpgrade.ToString();
        // Whether the price button is clickable is decided by the sender; the view only applies
        // the flag.
        m_priceBtn.interactable = interactable;

        m_currentLevel.text = currentLevel.ToString();
        m_currentCapacity.text = currentCapacity.ToString();
        // "f1" keeps one decimal, so 12.34 shows as "12.3".
        m_currentProducedTime.text = currentProducedTime.ToString("f1");

        m_nextLevel.text = nextLevel.ToString();
        m_nextCapacity.text = nextCapacity.ToString();
        m_nextProducedTime.text = nextProducedTime.ToString("f1");

        m_upgradePreview.SetActive(true);
    }

    private void ClosePreview()
    {
        // Closing only hides the preview and leaves the stored zone number in place.
        m_upgradePreview.SetActive(false);
    }
    #endregion
}
