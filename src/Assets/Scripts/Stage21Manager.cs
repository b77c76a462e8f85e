/*
 * Runs stage 21. Tapping sand2 and the seaweed collects items, and dragged items dig holes or swap
 * the boss sprite. Tapping the dug hole5 on either side starts a scripted walk that ends in a
 * stage clear or a game-over screen. Taps set flags, FixedUpdate turns those flags into movement
 * over a fixed number of steps, and coroutines add the timed sprite swaps. Whether the seaweed was
 * used on the boss decides the outcome.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Stage21Manager : MonoBehaviour {
	GameObject prefabs, blockPanel;
	UIManager uiManager;
	public GameObject boss63, boss51, otsu1, otsu2, yanB4, yanB5, yanB6, sand2, hole4_R, hole5_R, hole4_L, hole5_L, hole6, hole9, seaweed;
	int thisStageNo = 21;
	bool otsuAway, otsuStop, yanWalk, usedSeaweed, clear;
	float otsuMoveValue, yanMoveValue;
	// Use this for initialization
	void Start () {
		prefabs = GameObject.Find ("Prefabs");
		uiManager = GameObject.Find ("UIManager").GetComponent<UIManager> ();
		// transform.Find is used for BlockPanel because it also finds inactive children, which
		// GameObject.Find does not.
		blockPanel = prefabs.transform.Find ("BlockPanel").gameObject;
	}
	
	void FixedUpdate () {
		// otsuAway and otsuStop share otsuMoveValue, and each tap sets only one of them. Away runs
		// 150 steps (1500 units) and then clears the stage. Stop runs 70 steps (700 units) and
		// then fails it.
		if (otsuAway == true && otsuMoveValue < 150) {
			otsu1.transform.localPosition += new Vector3 (10, 0, 0);
			otsuMoveValue += 1;
		} else if (otsuAway == true && otsuMoveValue >=150) {
			otsuAway = false;
			Clear ();
		}
		if (otsuStop == true && otsuMoveValue <70) {
			otsu1.transform.localPosition += new Vector3 (10, 0, 0);
			otsuMoveValue += 1;
		} else if (otsuStop == true && otsuMoveValue >= 70) {
			otsuStop = false;
			StartCoroutine (OutFlow2 ());
		}
		// yanB4 walks 2.12 units per step for 50 steps, 106 units in all, before OutFlow starts.
		if (yanWalk == true && yanMoveValue < 50) {
			yanB4.transform.localPosition += new Vector3 (2.12f, 0, 0);
			yanMoveValue += 1;
		} else if (yanWalk == true && yanMoveValue >= 50) {
			yanWalk = false;
			StartCoroutine(OutFlow ());
		}
	}
	void Clear () {
		uiManager.StageClear ("cl,go/cl1");
		AudioManager.instance.SoundSE ("CL_a");
		// CLEAR is only raised, so a higher saved value is kept when this stage is replayed.
		if (PlayerPrefs.GetInt ("CLEAR", 0) < thisStageNo) {
			PlayerPrefs.SetInt ("CLEAR", thisStageNo);
		}
	}
	IEnumerator OutFlow () {
		yield return new WaitForSeconds (0.5f);
		yanB4.SetActive (false);
		yanB5.SetActive (true);
		yield return new WaitForSeconds (1f);
		yanB5.SetActive (false);
		yanB6.SetActive (true);
		// clear is set only by the right-hole tap after the seaweed. In that case the walk
		// animation still plays, but no game over follows, and otsuAway reaches Clear instead.
		if (clear == false) {
			AudioManager.instance.SoundSE ("punch");
			yield return new WaitForSeconds (1f);
			uiManager.StageOut ("cl,go/go9");
			AudioManager.instance.SoundSE ("GO_c");
		}
	}
	IEnumerator OutFlow2 () {
		yield return new WaitForSeconds (0.5f);
		otsu1.SetActive (false);
		otsu2.SetActive (true);
		AudioManager.instance.SoundSE ("question");
		yield return new WaitForSeconds (0.5f);
		uiManager.StageOut ("cl,go/go1");
		AudioManager.instance.SoundSE ("GO_a");
	}
	public void TapSand2 () {
		Destroy (sand2);
		uiManager.OpenDialog ("Item/m40_scoop_pop");
		uiManager.NumberCheck (1);
	}
	public void TapSeaweed () {
		Destroy (seaweed);
		uiManager.OpenDialog ("Item/m103_seaweed_pop");
		uiManager.NumberCheck (2);
	}
	public void TapHole5_R () {
		// With the seaweed used, otsu walks away while yan walks, ending in Clear. Without it,
		// otsu stops short and OutFlow2 shows go1.
		if (usedSeaweed == true) {
			blockPanel.SetActive (true);
			uiManager.BtnsFalse ();
			boss51.SetActive (false);
			hole6.SetActive (true);
			hole6.transform.localPosition = new Vector3 (620, 118, 0);
			otsu1.SetActive (true);
			otsuAway = true;
			yanWalk = true;
			clear = true;
		} else if (usedSeaweed == false) {
			blockPanel.SetActive (true);
			uiManager.BtnsFalse ();
			boss63.SetActive (false);
			hole9.SetActive (true);
			hole9.transform.localPosition = new Vector3 (620, 118, 0);
			otsu1.SetActive (true);
			otsuStop = true;
		}
		AudioManager.instance.SoundSE ("set");
	}
	public void TapHole5_L () {
		// The left hole starts only yan's walk and leaves clear false, so both branches end in the
		// go9 game over. They differ in the sprites shown and in unlocking PICTURE31 or PICTURE30.
		if (usedSeaweed == true) {
			blockPanel.SetActive (true);
			uiManager.BtnsFalse ();
			boss51.SetActive (false);
			hole6.SetActive (true);
			yanWalk = true;
			PlayerPrefs.SetInt ("PICTURE31", 1);
		} else if (usedSeaweed == false) {
			blockPanel.SetActive (true);
			uiManager.BtnsFalse ();
			boss63.SetActive (false);
			hole9.SetActive (true);
			yanWalk = true;
			PlayerPrefs.SetInt("PICTURE30", 1);
		}
		AudioManager.instance.SoundSE ("set");
	}
	public void ScoopToHole (string tagName) {
		// The tag of the drop target picks the side: "eventPoint" digs the right hole and "hole"
		// digs the left. Any other tag only plays the sound.
		if (tagName == "eventPoint") {
			Destroy (hole4_R);
			hole5_R.SetActive (true);
		} else if (tagName == "hole") {
			Destroy (hole4_L);
			hole5_L.SetActive (true);
		}
		AudioManager.instance.SoundSE ("dig");
	}
	public void SeaweedToBoss () {
		boss63.SetActive (false);
		boss51.SetActive (true);
		// This flag decides which branch both hole5 taps take.
		usedSeaweed = true;
		AudioManager.instance.SoundSE ("clothe");
	}
}
