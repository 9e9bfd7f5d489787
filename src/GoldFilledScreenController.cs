/*
 * Each frame, moves the fill of this object's Image at m_speedOfFilling per second. It fills
 * toward full while IsFilling is true and drains toward empty otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldFilledScreenController : MonoBehaviour {

	private Image m_image;

	private bool m_isFilling;

	[SerializeField]
	private float m_speedOfFilling = 1f;

	public bool IsFilling
	{
		get { return m_isFilling; }
		set { m_isFilling = value; }
	}

	// Use this for initialization
	void Start ()
	{
		m_image = GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (m_isFilling)
		{
			if (m_image.fillAmount != 1f)
			{
				// Unity clamps fillAmount to 0–1, so an overshoot lands exactly on 1 and the
				// inequality check then stops the change.
				m_image.fillAmount += Time.deltaTime * m_speedOfFilling;
			}
		}
		else
		{
			if (m_image.fillAmount != 0f)
			{
				m_image.fillAmount -= Time.deltaTime * m_speedOfFilling;
			}
		}
	}
}
