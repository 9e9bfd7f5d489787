/*
 * Fills the sibling Text component once, in Start, with the value for key.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizedText : MonoBehaviour 
{
    public string key;

    void Start () {
        Text text = GetComponent<Text>();
        text.text = LocalizationManager.Instance.GetLocalizedValue (key);
    }
}
