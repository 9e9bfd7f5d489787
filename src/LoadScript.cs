/*
 * Requests 60 frames per second on Start and loads scenes by name, with RestartScene reloading the
 * active scene.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class LoadScript : MonoBehaviour
{
    void Start()
    {
        Application.targetFrameRate = 60;
    }

    public void LoadScene(string name)
    {
        SceneManager.LoadScene(name);
    }

    public void RestartScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
