/*
 * Runs stage 22. Tapping boy5 gives the rod, and dragging the rod onto okama gives the hair and
 * allows the chair to be picked up. Dragging the chair onto the mark and the hair onto the boss
 * prepares the winning chair tap. Delayed pickups use Invoke with a method name. FixedUpdate moves
 * otsu either to Clear or to the go1 game over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Stage22Manager : MonoBehaviour {
	GameObject prefabs, blockPanel;
	UIManager uiManager;
	public GameObject boss2, boss13, boss15, boss36, boss40, boss53, otsu1, otsu2, boy3, boy4, boy5, okama9, okama10, chair, rod1, rod2;
	int thisStageNo = 22;
	bool otsuStop, otsuAway, usedRod, usedChair, usedHair;
	float otsuMoveValue;

	// Use this for initialization
	void Start () {
		prefabs = GameObject.Find ("Prefabs");
		uiManager = GameObject.Find ("UIManager").GetComponent<UIManager> ();
		blockPanel = prefabs.transform.Find ("BlockPanel").gameObject;
	}
	
	void FixedUpdate () {
		// Both walks share otsuMoveValue: away runs 150 steps (1500 units) to Clear, and stop runs
		// 70 steps (700 units) to OutFlow.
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
			StartCoroutine (OutFlow ());
		}
	}
	void Clear () {
		uiManager.StageClear ("cl,go/cl1");
		AudioManager.instance.SoundSE ("CL_a");
		// Clearing this stage also unlocks PICTURE31, besides raising CLEAR to at least 22.
		PlayerPrefs.SetInt ("PICTURE31", 1);
		if (PlayerPrefs.GetInt ("CLEAR", 0) < thisStageNo) {
			PlayerPrefs.SetInt ("CLEAR", thisStageNo);
		}
	}
	IEnumerator OutFlow () {
		yield return new WaitForSeconds (0.5f);
		otsu1.SetActive (false);
		otsu2.SetActive (true);
		AudioManager.instance.SoundSE ("question");
		yield return new WaitForSeconds (1f);
		uiManager.StageOut ("cl,go/go1");
		AudioManager.instance.SoundSE ("GO_a");
	}
	public void TapBoy5 () {
		blockPanel.SetActive (true);
		boy5.SetActive (false);
		boy3.SetActive (true);
		boss2.SetActive (false);
		boss40.SetActive (true);
		rod1.SetActive (true);
		// Invoke finds the method by its name string, so renaming GetRod stops the pickup from
		// happening.
		Invoke ("GetRod", 1f);
		AudioManager.instance.SoundSE ("balloon");
	}
	void GetRod () {
		// Releases the block panel raised in TapBoy5 and restores the normal boss and boy sprites.
		blockPanel.SetActive (false);
		uiManager.OpenDialog ("Item/m52_rod1_pop");
		uiManager.NumberCheck (1);
		boss40.SetActive (false);
		rod1.SetActive (false);
		boss2.SetActive (true);
		boy3.SetActive (false);
		boy4.SetActive (true);
	}
	public void TapMark () {
		// The mark tap is the fail path only while neither the chair nor the hair has been used.
		// After either is used, it does nothing.
		if (usedChair == false && usedHair == false) {
			blockPanel.SetActive (true);
			uiManager.BtnsFalse ();
			boss2.SetActive (false);
			boss15.SetActive (true);
			otsu1.SetActive (true);
			otsuStop = true;
			AudioManager.instance.SoundSE ("set");
		}
	}
	public void TapChair () {
		// Branch order matters. While usedRod is true, a tap always picks up the chair, and
		// clearing usedRod sends later taps to the placed-chair branches. With neither the rod nor
		// the chair used, the tap does nothing.
		if (usedRod == true) {
			chair.SetActive (false);
			uiManager.OpenDialog ("Item/m111_chair_pop");
			uiManager.NumberCheck (3);
			PlayerPrefs.SetInt ("ITEM24", 1);
			usedRod = false;
		} else if (usedChair == true && usedHair == false) {
			blockPanel.SetActive (true);
			uiManager.BtnsFalse ();
			boss2.SetActive (false);
			boss15.SetActive (true);
			boss15.transform.localPosition = new Vector3 (-424, 188, 0);
			otsu1.SetActive (true);
			otsuStop = true;
			AudioManager.instance.SoundSE ("set");
		} else if (usedChair == true && usedHair == true) {
			blockPanel.SetActive (true);
			uiManager.BtnsFalse ();
			boss36.SetActive (false);
			boss53.SetActive (true);
			otsu1.SetActive (true);
			otsuAway = true;
			AudioManager.instance.SoundSE ("set");
		}
	}
	public void RodToOkama () {
		blockPanel.SetActive (true);
		boss2.SetActive (false);
		boss13.SetActive (true);
		rod2.SetActive (true);
		AudioManager.instance.SoundSE ("rod");
		// GetHair is also called by name, one second later, while the block panel holds input.
		Invoke ("GetHair", 1f);
	}
	void GetHair () {
		blockPanel.SetActive (false);
		uiManager.OpenDialog ("Item/m54_hair_pop");
		uiManager.NumberCheck (2);
		boss13.SetActive (false);
		rod2.SetActive (false);
		okama10.SetActive (false);
		okama9.SetActive (true);
		boss2.SetActive (true);
		// Setting usedRod here is what lets TapChair pick the chair up.
		usedRod = true;
	}
	public void ChairToMark () {
		chair.SetActive (true);
		// The chair is placed at the mark's position in the scene, and usedChair switches the
		// behaviour of TapChair.
		chair.transform.localPosition = new Vector3 (-426, -9, 0);
		usedChair = true;
		AudioManager.instance.SoundSE ("set");
	}
	public void HairToBoss () {
		boss2.SetActive (false);
		boss36.SetActive (true);
		usedHair = true;
		AudioManager.instance.SoundSE ("clothe");
	}
}
