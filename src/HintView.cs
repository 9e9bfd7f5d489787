/*
 * Shows tutorial hint popups when HintModel raises its static events, and hands HintModel a table
 * of hint settings by type when asked. ShowHint lifts the highlighted object out of its place and
 * puts it under the background overlay, then positions the popup and helper and links buttons to
 * HintController's CloseHint and ShowNextHint. CloseHint puts the object back and removes those
 * links. The m_temp fields carry state from ShowHint to CloseHint, so each close must follow the
 * show it belongs to. CreateDictionary fills the table from the serialized m_hints.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class HintView : MonoBehaviour
{
	// Атрибуты 
	[SerializeField]
	private GameObject m_hintPopUp;
	[SerializeField]
	private Text m_hintText;
	[SerializeField]
	private GameObject m_hintBackground;
	[SerializeField]
	private GameObject m_closeButton;
	[SerializeField]
	private Button m_blockPanel;

	[SerializeField]
	private GameObject m_hintHelper;

	[SerializeField]
	private Hint[] m_hints;

	/// <summary>
	/// Filled by CreateDictionary. When two hints share a type, the first one wins.
	/// </summary>
	private Dictionary<HintType, HintValues[]> m_hintsDictionary = new Dictionary<HintType, HintValues[]>();

	/// <summary>
	/// Saved by ShowHint and read by CloseHint, so the highlighted object can be put back under its
	/// old parent.
	/// </summary>
	private Transform m_tempParent;
	private GameObject m_tempObj;
	private int m_tempSiblingIndex;
	private int m_currentIndex;
	private HintValues m_tempValues;
	private HintType m_tempType;
	private Button m_tempButton;

	// Поведение
	private void Awake()
	{
		// None means no hint is open. CloseHint returns early while it is set.
		m_tempType = HintType.None;
	}
	void OnEnable()
	{
		HintModel.ShowHintEvent += ShowHint;
		HintModel.CloseHintEvent += CloseHint;
		HintModel.GetDictionary += CreateDictionary;
	}
	void OnDisable()
	{
		HintModel.ShowHintEvent -= ShowHint;
		HintModel.CloseHintEvent -= CloseHint;
		HintModel.GetDictionary -= CreateDictionary;
	}
	// Приватные методы


	private void ShowHint(HintType type, HintValues values, string textHint)
	{
		m_tempType = type;
		m_tempValues = values;
		// Настройка подложки
		m_hintBackground.gameObject.SetActive (true);
		m_blockPanel.gameObject.SetActive(true);
		m_closeButton.gameObject.SetActive(true);
		// Настройка поп апа
		m_hintPopUp.gameObject.SetActive(true);
		// Выставляем позицию попапа
		m_hintPopUp.GetComponent<RectTransform>().position = values.hintPosition.position;
		m_hintText.text = textHint;
		// Выбираем объект для затемнения
		m_tempParent = values.objectForHint.transform.parent;
		m_tempSiblingIndex = values.objectForHint.transform.GetSiblingIndex();
		values.objectForHint.gameObject.SetActive(true);
		values.objectForHint.transform.parent = m_hintBackground.transform;
		// Index 0 makes the object the first child of the background. The background's other
		// children, such as the popup, are drawn after it and so on top of it.
		values.objectForHint.transform.SetSiblingIndex(0);

		// Настройка попапа
		// Следующий попап будет открываться, если мы нажали на нашу кнопку в центре
		if(values.closeByHelper)
		{
			// In helper mode the block panel and close button are hidden, so only the object's own
			// button, if found, closes the hint.
			m_blockPanel.gameObject.SetActive(false);
			m_closeButton.gameObject.SetActive(false);
			// Ищем кнопку у объекта подсказки или у его детей
			Button tempButton = values.objectForHint.GetComponent<Button>();
			if(tempButton == null)
			{
				tempButton = values.objectForHint.GetComponentInChildren<Button>();
			}
			if(tempButton != null)
			{
				// These listeners are taken off again in CloseHint.
				m_tempButton = tempButton;
				tempButton.onClick.AddListener(HintController.Instance.CloseHint);
				// Проверка, будет ли подсказка зацикленная
				if(values.showNext)
				{
					tempButton.onClick.AddListener(HintController.Instance.ShowNextHint);
				}
			}
			
			m_hintHelper.SetActive(true);
			m_hintHelper.GetComponent<RectTransform>().position = values.hintHelperPosition.position;
			m_hintHelper.GetComponent<RectTransform>().rotation = values.hintHelperPosition.rotation;
		}
		else
		{
			Button hintPopUpButton = m_hintPopUp.GetComponentInChildren<Button>();
			// Old listeners are cleared first, so showing hints one after another doesn't stack
			// several CloseHint calls on the popup button.
			hintPopUpButton.onClick.RemoveAllListeners();
			hintPopUpButton.onClick.AddListener(()=>
					{
						HintController.Instance.CloseHint();;
					});

			m_hintHelper.SetActive(false);
		}
		// Следующий попап будет открываться, если мы нажали на кнопку закрытия попапа
		if(values.showNext)
		{
			// CloseHint takes this off again, so it chains only this hint.
			m_closeButton.GetComponent<Button>().onClick.AddListener(HintController.Instance.ShowNextHint);
		}

		// Скрываем объекты.
		if(values.hideObjects.Length > 0)
		{
			// CloseHint does not reactivate these objects.
			for(int i = 0; i < values.hideObjects.Length; i++)
			{
				values.hideObjects[i].SetActive(false);
			}
		}
	}

	// CloseHint - закрытие подсказки.
	private void CloseHint(HintType type, HintValues values)
	{
		// Makes a close with no open hint a no-op, for example a second close event.
		if(m_tempType == HintType.None)
		{
			return;
		}
		m_hintPopUp.gameObject.SetActive(false);
		m_hintBackground.gameObject.SetActive(false);
		m_hintHelper.gameObject.SetActive(false);
		// Uses the values passed to CloseHint, not m_tempValues. The caller must therefore pass
		// the same values as to ShowHint, or another object is moved under m_tempParent.
		values.objectForHint.transform.parent = m_tempParent;
		values.objectForHint.transform.SetSiblingIndex(m_tempSiblingIndex);
		// The click that closes the hint still runs the listeners it had; later clicks don't.
		m_closeButton.GetComponent<Button>().onClick.RemoveListener(HintController.Instance.ShowNextHint);
		if(m_tempButton != null)
		{
			m_tempButton.onClick.RemoveListener(HintController.Instance.CloseHint);
			m_tempButton.onClick.RemoveListener(HintController.Instance.ShowNextHint);
			m_tempButton = null;
		}
		m_currentIndex++;
		if(m_currentIndex == 0)
		{
			m_hintsDictionary.Remove(type);
		}
		m_tempParent = null;
		// After this reset, further closes do nothing until the next ShowHint.
		m_tempType = HintType.None;
	}

	/// <summary>
	/// Moves the background under newParent. It then uses newParent's own index among its siblings
	/// as the background's index inside newParent. For example, if newParent is child 2 of its
	/// parent, the background becomes child 2 of newParent.
	/// </summary>
	private void SetBackground(Transform newParent)
	{
		m_hintBackground.gameObject.SetActive(true);
		m_hintBackground.transform.parent = newParent;
		m_hintBackground.transform.SetSiblingIndex(newParent.transform.GetSiblingIndex());
	}

	/// <summary>
	/// Each call adds another listener without removing earlier ones.
	/// </summary>
	private void AddSkip()
	{
		m_blockPanel.onClick.AddListener(()=>
			{
				HintController.Instance.CloseHint();
			});
	}

	/// <summary>
	/// Duplicate types are logged and skipped. For example, two hints of type X keep the first and
	/// log "ALREADY EXIST: X". Later calls return the same dictionary and add back any type that
	/// CloseHint removed.
	/// </summary>
	private ICollection CreateDictionary()
	{
		// Заполняем словарь подсказок
		for(int i = 0; i < m_hints.Length; i++)
		{
			if(m_hintsDictionary.ContainsKey(m_hints[i].type))
			{
				Debug.Log("ALREADY EXIST: " + m_hints[i].type);
			}
			else
			{
				m_hintsDictionary.Add(m_hints[i].type, m_hints[i].values);
			}
		}
		return m_hintsDictionary;
	}
}
