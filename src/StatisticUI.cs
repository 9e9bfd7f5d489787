/*
 * Fills and runs the end-of-race result panel. SetData picks win or lose texts and a sprite and
 * colour set, using index 0 for a positive time difference and 1 otherwise, and shows the rewards.
 * Open shows the panel and has GameStatistic calculate the rewards. UpdateTotalText adds those
 * rewards in order, and FinishStatisticAnimation skips to the end of the Reward state. OpenMenu
 * raises OpenMenuEvent and loads the Menu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StatisticUI : MonoBehaviour
{
    #region Fields

    [SerializeField]
    private GameObject m_statisticPanel;
    [SerializeField]
    private Text m_titleOfResult;
    [SerializeField]
    private Text m_textOfResult;
    [SerializeField]
    private Text m_timeDifference;
    [SerializeField]
    private Text m_softReward;
    [SerializeField]
    private Text m_reputationReward;
    [SerializeField]
    private Animator[] m_animators;
    [SerializeField]
    private Animator m_animator;

    [SerializeField]
    private Image m_girl;
    [SerializeField]
    private Sprite[] m_girls;
    [SerializeField]
    private Image m_girlBG;
    [SerializeField]
    private Color[] m_girlBGColors;

    [SerializeField]
    private Text m_resultText;
    [SerializeField]
    private Color[] m_resultTextColors;
    [SerializeField]
    private Shadow m_resultTextShadow;
    [SerializeField]
    private Color[] m_resultTextShadowColors;
    [SerializeField]
    private Image m_resultTextBG;
    [SerializeField]
    private Color[] m_resultTextBGColors;

    private GameControl m_gameControl;

    private int m_totalReward;

    private int m_numberOfReward;
    
    private bool m_isSkipAnimation;
    #endregion

    #region Events

    public delegate void StatisticUIDelegate();

    public static event StatisticUIDelegate OpenMenuEvent;
    #endregion

    #region MonoBehaviour Callbacks
    private void Start()
    {
        m_gameControl = GameControl.Instance;
    }
    #endregion

    #region StatisticUI

    public void SetData()
    {
        float timeDiff = m_gameControl.GameStatistic.TimeDifference;
        // A difference of exactly 0 counts as a loss and uses index 1.
        int girlNumber = timeDiff > 0 ? 0 : 1;
        if (timeDiff > 0)
        {
            m_titleOfResult.text = LocalizationManager.Instance.GetLocalizedValue("win");
            m_textOfResult.text = LocalizationManager.Instance.GetLocalizedValue("win_description");
        }
        else
        {
            m_titleOfResult.text = LocalizationManager.Instance.GetLocalizedValue("lose");
            m_textOfResult.text = LocalizationManager.Instance.GetLocalizedValue("lose_description");
        }

        
        // Each of these five arrays needs at least two entries.
        m_girl.sprite = m_girls[girlNumber];
        m_girlBG.color = m_girlBGColors[girlNumber];
        m_resultText.color = m_resultTextColors[girlNumber];
        m_resultTextShadow.effectColor = m_resultTextShadowColors[girlNumber];
        m_resultTextBG.color = m_resultTextBGColors[girlNumber];
        
        // Differences smaller than 0.01 s show as 0.01, so the panel never reads 0.00s. For
        // example, -0.004 shows as 0.01s.
        timeDiff = Mathf.Abs(timeDiff) < 0.01f ? 0.01f : timeDiff;
        m_timeDifference.text = Mathf.Abs(timeDiff).ToString("0.00") + "s";

        // Reward texts are written only for a win while DataOfGame exists. Otherwise they keep
        // whatever they showed before.
        if (DataOfGame.Instance != null && GameControl.Instance.IsWin)
        {
            m_softReward.text = DataOfGame.Instance.Reward.ValueSoftCurrency.ToString();
            m_reputationReward.text = DataOfGame.Instance.Reward.ValueReputation.ToString();
        }
    }
	public void Open()
    {
        // Clearing the flag lets UpdateTotalText count rewards again on this opening.
        m_isSkipAnimation = false;
        m_statisticPanel.SetActive(true);
        m_gameControl.GameStatistic.CalculateRewards();
    }

    public void OpenMenu()
    {
        // OpenMenuEvent is raised with no null check, so it needs a subscriber. The scene loads
        // only if SceneLoader has an instance.
        OpenMenuEvent();
        if (SceneLoader.Instance != null)
            SceneLoader.Instance.LoadScene("Menu");
    }

    public void UpdateTotalText()
    {
        if (m_isSkipAnimation)
            return;
        // Each call adds the next entry of RewardsByOrder and advances the index, so the calls
        // must not outnumber the entries.
        m_totalReward += m_gameControl.GameStatistic.RewardsByOrder[m_numberOfReward++];
    }
    
    public void FinishStatisticAnimation()
    {
        AnimatorStateInfo animatorStateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
        // Nothing is done if the Reward state has already played to its end.
        if (animatorStateInfo.IsName("Reward") && animatorStateInfo.normalizedTime >= 1.0f)
            return;
        // Jumps the current state to its end, normalized time 1, then the Reward state a frame later.
        m_animator.Play(animatorStateInfo.fullPathHash, -1, 1);
        StartCoroutine(FinishStatisticAnimationCoroutine());
    }

    private System.Collections.IEnumerator FinishStatisticAnimationCoroutine()
    {
        yield return null;

        // Skipping sets the flag that makes later UpdateTotalText calls return at once, and resets
        // both counters to 0.
        m_isSkipAnimation = true;
        m_animator.Play("Reward", -1, 1);
        m_numberOfReward = 0;
        m_totalReward = 0;
    }
    private void LaunchOfUTotalUpdate()
    {
        const string UPDATE_TOTAL = "UpdateTotal";
        m_animator.SetTrigger(UPDATE_TOTAL);
    }
    #endregion
}
