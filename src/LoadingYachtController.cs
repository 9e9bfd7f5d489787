/*
 * Shows a randomly chosen yacht sprite on the attached Image, choosing once in Start and again on
 * every active-scene change while the component is enabled. The sprite is loaded from Resources by
 * filling YACHT_SHAPE_PATH with an id from {4, 5} and a style from {2, 3}, so "Yachts/4/2" is one
 * possible path.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingYachtController : MonoBehaviour
{
    private Image m_image;

    private int[] m_yachtsIdForLoading = new int[] {4, 5 };
    private int[] m_yachtsStyleForLoading = new int[] { 2, 3 };

    private void OnEnable()
    {
        SceneManager.activeSceneChanged += ReloadYachtSprite;
    }

    private void OnDisable()
    {
        SceneManager.activeSceneChanged -= ReloadYachtSprite;
    }

    private void Start()
    {
        m_image = GetComponent<Image>();
        Scene scene = SceneManager.GetActiveScene();
        // The same scene is passed twice only to fit the handler's signature, which ignores both
        // arguments.
        ReloadYachtSprite(scene, scene);
    }

    private void ReloadYachtSprite(Scene arg0, Scene arg1)
    {
        // Random.Range with int bounds excludes the upper bound, so for these two-element arrays
        // it returns index 0 or 1.
        int id = m_yachtsIdForLoading[UnityEngine.Random.Range(0, m_yachtsIdForLoading.Length)];
        int style = m_yachtsStyleForLoading[UnityEngine.Random.Range(0, m_yachtsStyleForLoading.Length)];

        m_image.sprite = Resources.Load<Sprite>(string.Format(StaticManager.YACHT_SHAPE_PATH, id, style));
    }
}
