/*
 * Runs stage 23. The player can take the gun from the trash box, pull kabu1, or tap the bike,
 * kabu2 or hole7. Each of these sets flags that FixedUpdate turns into movement over a fixed
 * number of steps. Tapping hole7 after the pull makes otsu walk away to Clear. The bike or kabu2
 * makes otsu stop and fail with go1, and holding the gun brings the police and go4. Coroutines and
 * Invoke add the timed sprite swaps between these events.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Stage23Manager : MonoBehaviour {
	GameObject prefabs, blockPanel;
	UIManager uiManager;
	public GameObject boss2, boss14, boss64, boss65, otsu1, otsu2, police1, yanA5, yanA6, yanA7, yanB7, yanB8, yanB9;
	public GameObject kabu1, kabu2, kabu2_2, kabu3, hole7, hole8, trashbox1, trashbox2, gun, bike1, bike2, item1, eventPoint;
	int thisStageNo = 23, outNo;
	bool otsuAway, otsuStop, policeStop, getGun, mansMove;
	float otsuMoveValue, policeMoveValue, mansMoveValue;

	// Use this for initialization
	void Start () {
		prefabs = GameObject.Find ("Prefabs");
		uiManager = GameObject.Find ("UIManager").GetComponent<UIManager> ();
		blockPanel = prefabs.transform.Find ("BlockPanel").gameObject;
	}
	
	void FixedUpdate () {
		// Away runs 150 steps (1500 units) to Clear, and stop runs 70 steps (700 units) to
		// OutFlow1. Both share otsuMoveValue.
		if (otsuAway == true && otsuMoveValue < 150) {
			otsu1.transform.localPosition += new Vector3 (10, 0, 0);
			otsuMoveValue += 1;
		} else if (otsuAway == true && otsuMoveValue >=150) {
			otsuAway = false;
			Clear ();
		}
		if (otsuStop == true && otsuMoveValue <70) {
			otsu1.SetActive (true);
			otsu1.transform.localPosition += new Vector3 (10, 0, 0);
			otsuMoveValue += 1;
		} else if (otsuStop == true && otsuMoveValue >= 70) {
			otsuStop = false;
			StartCoroutine (OutFlow1 ());
		}
		// The police move 15 units per step for 42 steps, 630 units in all. The go4 screen follows
		// 0.5 s later through Invoke by name.
		if (policeStop == true && policeMoveValue <42) {
			police1.transform.localPosition += new Vector3 (15, 0, 0);
			policeMoveValue += 1;
		} else if (policeStop == true && policeMoveValue >= 42) {
			policeStop = false;
			Invoke ("OutFlow2", 0.5f);
		}
		// This check fires on the first step where item1 is active and the gun has been taken.
		// Clearing getGun makes it fire only once.
		if (item1.activeSelf && getGun == true) {
			blockPanel.SetActive (true);
			uiManager.BtnsFalse ();
			boss14.SetActive (true);
			police1.SetActive (true);
			policeStop = true;
			getGun = false;
			AudioManager.instance.SoundSE ("policeStop");
			AudioManager.instance.SoundSE ("ex");
		}
		// Over 25 steps the three pullers and kabu2 move by fixed offsets. For example, boss65
		// moves by (13, -3) each step, 325 right and 75 down in total. The rotations are absolute,
		// so setting them every step keeps them constant.
		if (mansMove == true && mansMoveValue < 25) {
			yanA6.transform.localPosition += new Vector3 (9, -1, 0);
			yanA6.transform.rotation = Quaternion.Euler (0, 0, -35);
			yanB8.transform.localPosition += new Vector3 (11, -2, 0);
			yanB8.transform.rotation = Quaternion.Euler (0, 0, -50);
			boss65.transform.localPosition += new Vector3 (13, -3, 0);
			boss65.transform.rotation = Quaternion.Euler (0, 0, -50);
			kabu2.transform.localPosition += new Vector3 (6, 2, 0);
			mansMoveValue += 1;
		} else if (mansMove == true && mansMoveValue >= 25) {
			mansMove = false;
			// Hiding eventPoint stops the pull from being started a second time.
			eventPoint.SetActive (false);
			StartCoroutine (AfterPull ());
		}
	}
	void Clear () {
		uiManager.StageClear ("cl,go/cl11");
		AudioManager.instance.SoundSE ("CL_f");
		if (PlayerPrefs.GetInt ("CLEAR", 0) < thisStageNo) {
			PlayerPrefs.SetInt ("CLEAR", thisStageNo);
		}
	}
	IEnumerator OutFlow1 () {
		yield return new WaitForSeconds (0.5f);
		otsu1.SetActive (false);
		otsu2.SetActive (true);
		AudioManager.instance.SoundSE ("question");
		// outNo is 2 only after TapKabu2, which starts otsu from a different spot, so the confused
		// sprite is moved to match.
		if (outNo == 2) {
			otsu2.transform.localPosition = new Vector3 (200, -225.5f, 0);
		}
		yield return new WaitForSeconds (1f);
		uiManager.StageOut ("cl,go/go1");
		AudioManager.instance.SoundSE ("GO_a");
	}
	void OutFlow2 () {
		uiManager.StageOut ("cl,go/go4");
		AudioManager.instance.SoundSE ("GO_b");
	}
	IEnumerator AfterPull () {
		yield return new WaitForSeconds (1f);
		// Frees the input blocked since TapEventPoint and swaps in the sprites for after the pull.
		blockPanel.SetActive (false);
		kabu2.SetActive (false);
		yanA6.SetActive (false);
		yanB8.SetActive (false);
		boss65.SetActive (false);
		kabu2_2.SetActive (true);
		yanA7.SetActive (true);
		yanB9.SetActive (true);
		boss2.SetActive (true);
		AudioManager.instance.SoundSE ("joy");
	}
	public void TapTrashbox1 () {
		trashbox1.SetActive (false);
		trashbox2.SetActive (true);
		gun.SetActive (true);
		AudioManager.instance.SoundSE ("trash");
	}
	public void TapGun () {
		boss2.SetActive (false);
		Destroy (gun);
		uiManager.OpenDialog ("Item/m132_gun_pop");
		uiManager.NumberCheck (1);
		// Taking the gun arms the police check in FixedUpdate.
		getGun = true;
	}
	public void TapBike1 () {
		blockPanel.SetActive (true);
		uiManager.BtnsFalse ();
		boss2.SetActive (false);
		bike1.SetActive (false);
		bike2.SetActive (true);
		otsu1.SetActive (true);
		otsuStop = true;
		AudioManager.instance.SoundSE ("set");
	}
	public void TapEventPoint () {
		// Unlike the ending taps, this tap only raises the block panel, and AfterPull lowers it
		// again.
		blockPanel.SetActive (true);
		boss2.SetActive (false);
		StartCoroutine (PullKabu ());
	}
	IEnumerator PullKabu () {
		// i runs from 0 to 2, so there are three one-second cycles of the two pulling frames
		// before kabu1 comes out.
		for (int i = 0; i <= 2; i ++) {
			yanA5.SetActive (true);
			yanA6.SetActive (false);
			yanB7.SetActive (true);
			yanB8.SetActive (false);
			boss64.SetActive (true);
			boss65.SetActive (false);
			yield return new WaitForSeconds (0.5f);
			yanA5.SetActive (false);
			yanA6.SetActive (true);
			yanB7.SetActive (false);
			yanB8.SetActive (true);
			boss64.SetActive (false);
			boss65.SetActive (true);
			yield return new WaitForSeconds (0.5f);
		}
		kabu1.SetActive (false);
		hole7.SetActive (true);
		kabu2.SetActive (true);
		mansMove = true;
		AudioManager.instance.SoundSE ("kabu");
	}
	public void TapKabu2 () {
		blockPanel.SetActive (true);
		uiManager.BtnsFalse ();
		boss2.SetActive (false);
		kabu2.SetActive (false);
		kabu3.SetActive (true);
		otsu1.SetActive (true);
		// otsu is placed at (-500, -200) and outNo is set to 2 so that OutFlow1 moves otsu2. This
		// failure also unlocks PICTURE32.
		otsu1.transform.localPosition = new Vector3 (-500, -200, 0);
		otsuStop = true;
		outNo = 2;
		AudioManager.instance.SoundSE ("set");
		PlayerPrefs.SetInt ("PICTURE32", 1);
	}
	public void TapHole7 () {
		blockPanel.SetActive (true);
		uiManager.BtnsFalse ();
		boss2.SetActive (false);
		hole7.SetActive (false);
		hole8.SetActive (true);
		otsu1.SetActive (true);
		// This is the winning path. otsu starts at (-500, -200) and reaches Clear after 150 steps,
		// 1500 units.
		otsu1.transform.localPosition = new Vector3 (-500, -200, 0);
		otsuAway = true;
		AudioManager.instance.SoundSE ("set");
	}
}
