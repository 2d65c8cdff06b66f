/*
 * A clickable sound toggle. Start takes the on and off sprites from YXResource slots 0 and 1,
 * seeds the state from yxpublic.canuseSound, and shows it without calling openMusic. Each click
 * flips the state, swaps the sprite and passes the new state to YXbaseUIInterFace.openMusic.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class NUIToggle : MonoBehaviour,IPointerClickHandler {
	public bool isToggle;
	Sprite trueSprite;
	Sprite falseSprite;
	Image image;
	// Use this for initialization
	void Start () {
		trueSprite = GetComponent<YXResource> ().allSprites [0];
		falseSprite = GetComponent<YXResource> ().allSprites [1];
		image = GetComponent<Image> ();
		isToggle = quavoza.yxpublic.canuseSound;
		UpdateUI (false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnPointerClick(PointerEventData eventData){
		if (isToggle) {
			isToggle = false;
		}
		else{
			isToggle = true;
		}
		UpdateUI (true);
	}

	void UpdateUI(bool setMusic){
		if (isToggle) {
			image.sprite = trueSprite;
			if(setMusic){
				YXbaseUIInterFace.openMusic (true);
			}
		} else {
			image.sprite = falseSprite;
			if(setMusic){
				YXbaseUIInterFace.openMusic (false);
			}
		}
	}

	public void change(bool state){
		isToggle = state;
		// state doubles as setMusic, so openMusic runs only when switching on; change(false) just
		// shows the off sprite.
		UpdateUI (state);
	}
}
