/*
 * Main menu button handlers; Awake stores this in the static _instance. Notice, store and screen
 * return unless the YXInput load, user and new-guide flags are all on. They then play audio clip 3
 * and call CaptureScreenToImage with 10, 13 or 17.
 */
using UnityEngine;

public class UI_gaodianwar_MainMenu_cn : MonoBehaviour {

	public UI_gaodianwar_MainMenu mainMenu;

	public static UI_gaodianwar_MainMenu_cn _instance;
	// Use this for initialization
	void Awake(){
		_instance = this;
	}

	public void addCin () {
	}

	public void addDiamond(){
	}
	public void addPower(){
	}
	public void setNotice(){
	}
	public void clickNotice(){
		if (!YXInput.loadEnabled || !YXInput.userEnabled || !YXInput.newGuideEnabled) return;
		// Input is switched off before the capture starts.
		YXInput.enabled = false;
		YXbaseUIInterFace.playAudio (3, null);
		mainMenu.CaptureScreenToImage (10, true);
	}
	public void clickStore(){
		if (!YXInput.loadEnabled || !YXInput.userEnabled || !YXInput.newGuideEnabled) return;
		YXInput.enabled = false;
		YXbaseUIInterFace.playAudio (3, null);
		mainMenu.CaptureScreenToImage (13, true);
	}
	public void clickHelp(){
		if (!YXInput.loadEnabled || !YXInput.userEnabled || !YXInput.newGuideEnabled) return;
		YXInput.enabled = false;
		YXbaseUIInterFace.playAudio (3, null);
		// Help does nothing beyond the sound, so input is turned straight back on.
		YXInput.enabled = true;
	}
	public void clickGiftBag(){
	}
	public void clickScreen(){
		if (!YXInput.loadEnabled || !YXInput.userEnabled || !YXInput.newGuideEnabled) return;
		YXbaseUIInterFace.playAudio(3, null);
		// Unlike notice and store, this leaves YXInput.enabled as it is.
		mainMenu.CaptureScreenToImage (17, true);
	}
	public void ShowRole(){
		// ShowRole skips the flag check that the other handlers apply.
		YXInput.enabled = false;
		YXbaseUIInterFace.playAudio (3, null);
		mainMenu.CaptureScreenToImage (12, true);
	}

}
