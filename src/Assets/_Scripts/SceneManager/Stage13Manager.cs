/*
 * Runs stage 13 as a set of tap and drop handlers that swap which scene objects are active,
 * together with FixedUpdate-driven motions. A handler sets a flag, FixedUpdate moves an object a
 * fixed amount each step until a counter reaches its limit, and then it starts the next coroutine
 * or method. TapPeal2 is the branch point: if HairToBoss has run first, the chain ends in Clear,
 * and otherwise it ends in a StageOut. The fan path (FanToOkama, then the hair flight, then
 * MovedHair) and the okama path (TapOkama) are separate sequences that also block input while they
 * play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Stage13Manager : MonoBehaviour {
    private int thisStageNo = 13;
    GameObject prefabs;
    GameObject blockPanel;
    UIManager uiManager;
    public GameObject boss2,boss4,boss13,boss14,boss15,boss36,boss37,boss59,otsu1,otsu2,peal1,peal2,fan,hair2,okama7,okama8,okama9,okama11;
    /// <summary>
    /// Flags polled by FixedUpdate. otsuAway and otsuStop pick the clear motion or the failure
    /// motion. usedHair is set by HairToBoss and is read by TapPeal2.
    /// </summary>
    bool otsuAway, otsuStop,bossAway,usedHair,hairFly;
    /// <summary>
    /// Step counters for the FixedUpdate motions. otsuMoveValue is shared by the otsuAway and
    /// otsuStop branches, and none of the counters is reset in this class.
    /// </summary>
    float otsuMoveValue,bossMoveValue,hairMoveValue;
    void Start () {
        prefabs = GameObject.Find ("Prefabs");
        uiManager = GameObject.Find ("UIManager").GetComponent<UIManager>();
        blockPanel = prefabs.transform.Find ("BlockPanel").gameObject;
    }

    /// <summary>
    /// Each fixed step moves one object by a fixed offset while its flag is set and its counter is
    /// under the limit, then clears the flag and hands off. For example, otsuAway runs 150 steps of
    /// 10 units, which is 1500 units along x, before ClearFlow starts.
    /// </summary>
    void FixedUpdate () {
        if (otsuAway == true && otsuMoveValue < 150) {
            otsu1.SetActive (true);
            otsu1.transform.localPosition += new Vector3 (10.0f, 0, 0);
            otsuMoveValue++;
        } else if (otsuAway == true && otsuMoveValue >= 150) {
            otsuAway = false;
            StartCoroutine (ClearFlow ());
        }
         if (otsuStop == true && otsuMoveValue < 70) {
            otsu1.SetActive (true);
            otsu1.transform.localPosition += new Vector3 (10.0f, 0, 0);
            otsuMoveValue++;
        } else if (otsuStop == true && otsuMoveValue >= 70) {
            otsuStop = false;
            StartCoroutine (OutFlow ());
        }

        // boss4 moves 50 steps of -13, which is 650 units to the left. Clear then runs only once,
        // because the flag is cleared in the same step.
        if (bossAway == true && bossMoveValue < 50) {
            boss4.transform.localPosition += new Vector3 (-13f, 0, 0);
            bossMoveValue++;
        }else if (bossAway == true && bossMoveValue >= 50) {
            bossAway = false;
            Clear();
        }

        // The first branch takes every count below 100, so the second branch only fires at 100,
        // once hair2 has moved (-635, -126). Invoke finds MovedHair by its name string, so
        // renaming that method breaks this call.
        if (hairFly == true && hairMoveValue < 100) {
            hair2.transform.localPosition += new Vector3 (-6.35f, -1.26f, 0);
            hairMoveValue++;
        }else if (hairFly == true && hairMoveValue >= 50) {
            hairFly = false;
            Invoke ("MovedHair",0.5f);
        }
    }

    /// <summary>
    /// The CLEAR key keeps the highest stage reached, so clearing stage 13 when 15 is already
    /// stored leaves 15 in place.
    /// </summary>
    void Clear () {
        uiManager.StageClear ("cl,go/cl1");
        AudioManager.instance.SoundSE ("CL_a");
        PlayerPrefs.SetInt ("PICTURE19", 1);
        if (PlayerPrefs.GetInt ("CLEAR", 0) < thisStageNo) {
            PlayerPrefs.SetInt ("CLEAR", thisStageNo);
        }
    }
     /// <summary>
     /// Swaps boss37 for boss4, waits 1 s, then sets bossAway so that FixedUpdate slides boss4 away
     /// and calls Clear.
     /// </summary>
     IEnumerator ClearFlow () {
        boss37.SetActive (false);
        boss4.SetActive (true);

        AudioManager.instance.SoundSE ("boss4");
        yield return new WaitForSeconds (1);
        bossAway = true;

        AudioManager.instance.SoundSE ("bossAway");
     }

   /// <summary>
   /// Runs after the otsuStop motion: it shows otsu2 after 0.5 s, then after another 1 s it calls
   /// StageOut with the go1 image.
   /// </summary>
   IEnumerator OutFlow () {
        yield return new WaitForSeconds (0.5f);
        otsu1.SetActive (false);
        otsu2.SetActive (true);

        AudioManager.instance.SoundSE ("question");

        yield return new WaitForSeconds (1);
        uiManager.StageOut ("cl,go/go1");
        AudioManager.instance.SoundSE ("GO_a");
    }

    /// <summary>
    /// Ends the fan sequence by restoring boss2 and showing okama9. It also turns blockPanel off,
    /// which FanToOkama left on.
    /// </summary>
    void MovedHair () {
        boss59.SetActive (false);
        boss2.SetActive (true);
        okama8.SetActive (false);
        okama9.SetActive (true);
        blockPanel.SetActive (false);
    }
    
    public void TapPeal1 () {
        peal1.SetActive (false);
        peal2.SetActive (true);

        AudioManager.instance.SoundSE ("open");
    }

    /// <summary>
    /// Blocks input, then picks the ending from usedHair. If the hair was used, boss37 and otsuAway
    /// lead on to Clear; if not, boss15 and otsuStop lead on to OutFlow.
    /// </summary>
    public void TapPeal2 () {
        blockPanel.SetActive (true);
        uiManager.BtnsFalse ();
        AudioManager.instance.SoundSE ("set");

        if (usedHair == true) {
            boss36.SetActive(false);
            boss37.SetActive(true);
            otsuAway = true;
        }else {
            boss2.SetActive(false);
            boss15.SetActive(true);
            otsuStop = true;
        }
        
    }

    /// <summary>
    /// Removes the fan, shows its item dialog, and records ITEM15 in PlayerPrefs.
    /// </summary>
    public void TapFan () {
        Destroy (fan);

        uiManager.OpenDialog ("Item/m62_fan_pop");
		uiManager.NumberCheck (1);

        PlayerPrefs.SetInt("ITEM15",1);  
    }

    public void TapHair2 () {
        Destroy (hair2);

        uiManager.OpenDialog ("Item/m54_hair_pop");
		uiManager.NumberCheck (2);
    }

    /// <summary>
    /// Blocks input and starts TapOkama_2, which reaches StageOut with go7 after 2 s in total.
    /// </summary>
    public void TapOkama () {
        blockPanel.SetActive (true);
        uiManager.BtnsFalse ();
        boss2.SetActive (false);
        boss13.SetActive (true);

        AudioManager.instance.SoundSE ("set");

        StartCoroutine (TapOkama_2());
    }

    IEnumerator TapOkama_2 () {
        yield return new WaitForSeconds (0.5f);

        okama7.SetActive (false);
        okama11.SetActive (true);

        yield return new WaitForSeconds (0.5f);
        boss13.SetActive (false);
        boss14.SetActive (true);
        AudioManager.instance.SoundSE ("ex");

        yield return new WaitForSeconds (1);
        uiManager.StageOut ("cl,go/go7");
        AudioManager.instance.SoundSE ("CL_d");
    }

    /// <summary>
    /// blockPanel stays on until FixedUpdate finishes the hair flight and MovedHair runs.
    /// </summary>
    public void FanToOkama () {
        blockPanel.SetActive (true);
        okama7.SetActive (false);
        okama8.SetActive (true);
        boss2.SetActive (false);
        boss59.SetActive (true);
        hair2.SetActive (true);
        hairFly = true;

        AudioManager.instance.SoundSE ("fan");
    }

    /// <summary>
    /// Setting usedHair switches TapPeal2 onto the clear path.
    /// </summary>
    public void HairToBoss () {
        boss2.SetActive (false);
        boss36.SetActive (true);
        usedHair = true;

        AudioManager.instance.SoundSE ("clothe");
    }

}
