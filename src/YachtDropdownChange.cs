/*
 * Fills the dropdown with yacht names from ListOfYachts and forwards each selection index to
 * DebugTest as the yacht id. The option order must therefore match itemList order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class YachtDropdownChange : MonoBehaviour
{
	private Dropdown m_dropdown;

	private void Start()
	{
		m_dropdown = GetComponent<Dropdown>();
		m_dropdown.onValueChanged.AddListener(delegate
		{
			ValueChangeCheck();
		});
		SetVariables();
		// Called once directly so DebugTest loads the initially selected yacht without a change
		// event.
		ValueChangeCheck();
	}

	public void ValueChangeCheck()
	{
		DebugTest.Instance.ChangeDataByYachtId(m_dropdown.value);
	}

	public void SetVariables()
	{
		ListOfYachts listOfYachts = Resources.Load("Data/ListOfYachts") as ListOfYachts;
		List<Dropdown.OptionData> list = new List<Dropdown.OptionData>();
		for (int i = 0; i < listOfYachts.itemList.Count; i++)
		{
			list.Add(new Dropdown.OptionData
			{
				text = listOfYachts.itemList[i].name
			});
		}
		m_dropdown.AddOptions(list);
	}
}
