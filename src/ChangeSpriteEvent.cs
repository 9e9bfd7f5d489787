using UnityEngine;

public class ChangeSpriteEvent : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Forwards an animation event to the shop so the sprite swaps at the chosen frame.
	/// </summary>
	public void OnChangeSpriteEvent()
	{
		ShopController.Instance.ChangeYachtSprite();
	}
}
