/*
 * Builds a story model from the profile's story index, total career count and soft currency, and
 * uses that model to report whether a story dialog should be shown.
 */
using UnityEngine;

public class StoryController : MonoBehaviour
{
    private static StoryController m_instance;
    private StoryModel m_model;

    public static StoryController Instance
    {
        get
        {
            return m_instance;
        }
    }

    private void Awake()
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

    public void Init()
    {
        int storyIndex = ProfileController.Instance.StoryIndex;
        int careerNumber = ProfileController.Instance.CareerNumberTotal;
        int softCurrency = ProfileController.Instance.SoftCurrency;
        m_model = new StoryModel(storyIndex, careerNumber, softCurrency);
    }

    public bool GetStoryDialogStatus()
    {
        // Before Init creates the model this returns false, so callers can ask at any time.
        if (m_model == null)
        {
            return false;
        } else
        {
            return m_model.GetStoryDialogStatus();
        }
    }
}
