/*
 * Plays the ending scene. A black panel fades out while two background images scroll right and
 * wrap around. After the third wrap a boss speech object is shown, then otte slides left and a
 * button appears. Step counters in FixedUpdate drive the movement, and coroutines supply the timed
 * waits. Tapping the button saves progress to PlayerPrefs and loads the stage select scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EndingManager : MonoBehaviour {
	public GameObject fadePanel, back1, back2, otte, bossSerif, toBeBtn;
	public Image fadePanel_image;
	int refreshCount;
	float back1Value, back2Value, fadeValue, otteValue;
	bool fadeIn, firstView, stopMove, otteMove, getPanelAd;

	/// <summary>
	/// The panel is shown before the first FixedUpdate so the fade starts from a covered screen.
	/// </summary>
	void Awake () {
		fadePanel.SetActive (true);
		fadeIn = true;
	}

	// Use this for initialization
	void Start () {
		if (AudioManager.pause == false) {
			AudioManager.instance.ChangeBGM ("end");
		}
	}
	
	void FixedUpdate () {
		if (fadeIn == true && fadeValue <200) {
			// Alpha drops by 0.008 per step, so 200 steps remove 1.6 in total, more than a full
			// alpha of 1.
			fadePanel_image.color += new Color(0, 0, 0, -0.008f);
			fadeValue += 1;
		} else if (fadeIn == true && fadeValue >= 200) {
			fadeIn = false;
			fadeValue = 0;
		}

		// back1 starts partway along its path. Its first pass is 200 steps (1440 units at 7.2 per
		// step), and later passes are 400 steps (2880 units). Each pass ends with a reset to x =
		// -2160.
		if (firstView == false) {
			if (stopMove == false && back1Value < 200) {
				back1.transform.localPosition += new Vector3 (7.2f, 0, 0);
				back1Value += 1;
			} else if (stopMove == false && back1Value >= 200) {
				back1Value = 0;
				firstView = true;
				Refresh ("back1");
			}
		} else if (firstView == true) {
			if (stopMove == false && back1Value < 400) {
				back1.transform.localPosition += new Vector3 (7.2f, 0, 0);
				back1Value += 1;
			} else if (stopMove == false && back1Value >= 400) {
				back1Value = 0;
				Refresh ("back1");
			}
		}
		if (stopMove == false && back2Value < 400) {
			back2.transform.localPosition += new Vector3 (7.2f, 0, 0);
			back2Value += 1;
		} else if (stopMove == false && back2Value >= 400) {
			back2Value = 0;
			Refresh ("back2");
		}
		// Every reset of either background adds to the counter. The third reset starts the speech,
		// and pushing the counter past 3 keeps it from starting again.
		if (refreshCount == 3) {
			refreshCount ++;
			StartCoroutine (BossSerif ());
		}
		if (otteMove == true && otteValue <100) {
			// otte moves 3 units left per step for 100 steps, 300 units in all, and then the
			// button coroutine starts once.
			otte.transform.localPosition += new Vector3 (-3, 0, 0);
			otteValue += 1;
		} else if (otteMove == true && otteValue >= 100) {
			otteMove = false;
			StartCoroutine (FinishEnd ());
		}
	}
	void Refresh (string movedBack) {
		if (movedBack == "back1") {
			back1.transform.localPosition = new Vector3 (-2160, 0, 0);
		} else if (movedBack == "back2") {
			back2.transform.localPosition = new Vector3 (-2160, 0, 0);
		}
		refreshCount ++;
	}
	IEnumerator BossSerif () {
		bossSerif.SetActive (true);
		yield return new WaitForSeconds (3f);
		bossSerif.SetActive (false);
		yield return new WaitForSeconds (2f);
		otteMove = true;
	}
	IEnumerator FinishEnd () {
		yield return new WaitForSeconds (2f);
		toBeBtn.SetActive (true);
		AudioManager.instance.SoundSE ("s_OK");
	}
	public void TapToBeBtn () {
		// CLEAR is only raised, never lowered, and ITEM_NEW is set only when it rises. ITEM26 is
		// set on every tap.
		if (PlayerPrefs.GetInt ("CLEAR", 0) < 24) {
			PlayerPrefs.SetInt ("CLEAR", 24);
			PlayerPrefs.SetInt ("ITEM_NEW", 1);
		}
		PlayerPrefs.SetInt ("ITEM26", 1);
		// Stops the background scrolling while the new scene loads.
		stopMove = true;
		AudioManager.instance.SoundSE ("s_OK");
		SceneManager.LoadScene ("StageSelect");
		if (AudioManager.pause == false) {
			AudioManager.instance.ChangeBGM ("normal");
		}
	}
}
