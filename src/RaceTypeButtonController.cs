/*
 * Restyles one race-type button by swapping its picker and ribbon sprites and recoloring its label
 * text and the label's Shadow effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class RaceTypeButtonController : MonoBehaviour 
{
	[SerializeField]private Image m_pickerImage;
	[SerializeField]private Image m_ribbonImage;
	[SerializeField]private Text m_text;
	[SerializeField]private Shadow m_shadow;

	public void SetThisTypeActive(Sprite picker, Sprite ribbon, Color textColor, Color shadowColor)
	{
		m_pickerImage.sprite = picker;
		m_ribbonImage.sprite = ribbon;
		m_text.color = textColor;
		m_shadow.effectColor = shadowColor;
	}
}
