/*
 * Shows a loading overlay and loads scenes asynchronously, holding activation for a fixed delay.
 * The overlay is the first child: LoadScene shows it, and Start, GameControl.StartGameEvent and
 * CareerModel.ShowCareerAfterGame hide it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    private static SceneLoader m_instance;

    private const float LOADING_NEXT_SCENE_DELAY = 3;

    private Sprite m_loaderSprite;

    public static  SceneLoader Instance
    {
        get { return m_instance;}
    }

    public Sprite LoaderSprite
    {
        get { return m_loaderSprite; }
        set { m_loaderSprite = value; }
    }

    void Awake()
    {
        if (m_instance != null)
        {
            Debug.LogError("Dublication of Singleton");
            Destroy(gameObject);
        }
        else
        {
            m_instance = this;
        }
    }

    void Start ()
    {
        DisableLoader();
    }

    private void OnEnable()
    {
        GameControl.StartGameEvent += DisableLoader;
        CareerModel.ShowCareerAfterGame += DisableLoader;
    }

    private void OnDisable()
    {
        GameControl.StartGameEvent -= DisableLoader;
        CareerModel.ShowCareerAfterGame -= DisableLoader;
    }

    public void SetActivity(bool activity)
    {
        // Child 0 must be the overlay object.
        transform.GetChild(0).gameObject.SetActive(activity);
    }

    public void LoadScene(string sceneName)
    {
        SetActivity(true);
        // Started by name, so the string must match the coroutine's method name.
        StartCoroutine("LoadSceneCoroutine", sceneName);
    }

    public void DisableLoader()
    {
        SetActivity(false);
    }

    private IEnumerator LoadSceneCoroutine(string sceneName)
    {
        var result = SceneManager.LoadSceneAsync(sceneName);
        // While activation is held, Unity stops progress at 0.9 until it is allowed, so the scene
        // cannot switch during the delay.
        result.allowSceneActivation = false;
        yield return new WaitForSeconds(LOADING_NEXT_SCENE_DELAY);

        result.allowSceneActivation = true;
        // Logs progress each frame until reported progress reaches 0.9.
        while (result.progress < 0.9f)
        {
            Debug.Log("progress: " + result.progress);
            yield return null;
        }
    }
}
