/*
 * Toggles its own GameObject based on activeInHierarchy rather than activeSelf.
 */
using UnityEngine;

public class WindowControl : MonoBehaviour
{
    public void SwitchOnOff() => gameObject.SetActive(!gameObject.activeInHierarchy);
}
