/*
 * Hooks the Toggle on the same GameObject in Start so each value change calls ValueChangeCheck.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ToggleChange : MonoBehaviour
{
	private Toggle m_toggle;

	private void Start()
	{
		m_toggle = GetComponent<Toggle>();
		m_toggle.onValueChanged.AddListener(delegate
		{
			ValueChangeCheck();
		});
	}

	public void ValueChangeCheck()
	{
	}
}
