/*
 * Sets the string of the Text component on this object; the component is only cached in Start, so
 * SetText must not be called before Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingTextController : MonoBehaviour
{
    private Text m_text;

    private void Start()
    {
        m_text = GetComponent<Text>();
    }

    public void SetText(string text) => m_text.text = text;
}
