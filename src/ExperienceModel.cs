/// <summary>
/// Tracks total experience and the level derived from it, treating StaticManager.LEVEL_EXPERIENCE
/// as per-level increments whose running sums are the level thresholds. Adding experience updates
/// the profile and the local total, promotes the level when the total crosses a threshold,
/// announces the hard-currency reward and refreshes the progress bar through InitExperienceEvent.
/// </summary>
public class ExperienceModel
{
    public delegate void ExperienceAction(int level, float partOfFullExperience);
    public static event ExperienceAction InitExperienceEvent;

    public delegate void LevelAction(int newLevel, int currencyHard);
    public static event LevelAction AddNewLevelEvent; 

    public delegate void LevelPanelAction();
    public static event LevelPanelAction CloseLevelPanelEvent;

    private int m_experience;
    private int m_currentLevel;

    public int CurrentLevel
    {
        get { return m_currentLevel; }
    }

    public ExperienceModel(int experience, int currentLevel)
    {
        m_experience = experience;
        m_currentLevel = currentLevel;
    }

    public void ClosePanelAction()
    {
        ProfileController.Instance.UpdateCurrencyView();
        CloseLevelPanelEvent();
    }

    public void InitExperienceAction()
    {
        InitExperienceEvent(m_currentLevel, GetPercentCountOfExperienceForNextLevel());
    }

    public float GetPercentCountOfExperienceForNextLevel()
    {
        float currentLevelExperience = GetValueOfExperienceByLevel(m_currentLevel);

        float nextLevelExperience = GetValueOfExperienceByLevel(m_currentLevel + 1);

        // Fraction of the way from this level's threshold to the next: with increments {100, 200,
        // 300}, level 1 and 150 experience give (150 - 100) / (300 - 100) = 0.25.
        float partOfFullExperience = (m_experience - currentLevelExperience) / (nextLevelExperience - currentLevelExperience);

        return partOfFullExperience;
    }

    public void CheckNewLevelAction()
    {
        if (CheckNewLevel())
        {
            // Rewards are indexed from zero for level one, so reaching level 2 pays entry 1.
            int currencyHard = StaticManager.NEW_LEVEL_REWARD_HARD_CURRENCY[m_currentLevel - 1];
            AddNewLevelEvent(m_currentLevel, currencyHard);

            InitExperienceAction();
        }
    }

    public void AddExperience(int value)
    {
        ProfileController.Instance.AddExperience(value);

        m_experience += value;

        // After a jump over several levels, only the final level is announced and rewarded.
        if (CheckNewLevel())
        {
            int currencyHard = StaticManager.NEW_LEVEL_REWARD_HARD_CURRENCY[m_currentLevel - 1];
            AddNewLevelEvent(m_currentLevel, currencyHard);
        }

        InitExperienceAction();
    }

    public bool CheckNewLevel()
    {
        bool isGetNewLevel = IsGetNewLevel();

        if (isGetNewLevel)
        {
            m_currentLevel = GetValueOfLevelByExperience(m_experience);
        }

        return isGetNewLevel;
    }

    private bool IsGetNewLevel()
    {
        if (GetValueOfLevelByExperience(m_experience) > m_currentLevel)
        {
            return true;
        }

        return false;
    }

    public int GetValueOfLevelByExperience(int currentExperience)
    {
        int[] listExperience = StaticManager.LEVEL_EXPERIENCE;

        int levelValue = 0;

        for (int i = 0; i < listExperience.Length; i++)
        {
            levelValue += listExperience[i];

            // Returns the first index whose running sum exceeds the experience: with {100, 200,
            // 300}, 50 gives 0 and 150 gives 1.
            if(levelValue > currentExperience)
                return i;
        }

        return 0;
    }

    public int GetValueOfExperienceByLevel(int numberOfLevel)
    {
        int[] listExperience = StaticManager.LEVEL_EXPERIENCE;

        int levelValue = 0;

        for (int i = 0; i < listExperience.Length; i++)
        {
            levelValue += listExperience[i];

            // Sums the first numberOfLevel increments, so level 2 with {100, 200, 300} gives 300.
            if (i == numberOfLevel - 1)
                break;

        }

        return levelValue;
    }
}
