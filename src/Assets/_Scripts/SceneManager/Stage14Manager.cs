/*
 * Runs stage 14, where the player collects three balloons and gives them to boss2. Each TapBalloon
 * call poses boss40 and one balloon, then after 1 s a GetBalloon method removes that balloon,
 * shows its item dialog, and restores boss2 through BossChange. The drag items report each
 * delivery through the BallToBoss methods. On the third delivery CheckCount starts boss38's upward
 * flight in FixedUpdate, which ends in Clear. TapBucket1 is the failure path, and it ends in
 * StageOut.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Stage14Manager : MonoBehaviour {
    private int thisStageNo = 14;
    GameObject prefabs;
    GameObject blockPanel;
    UIManager uiManager;
    public GameObject boss2,boss13,boss14,boss38,boss40,buka5,buka6,boy3,boy4,girl3,girl4,ota3,ota4,bucket1,bucket4,balloon1,balloon2,balloon3,balloon1_UI,balloon2_UI,balloon3_UI;
    bool bossAway;
    /// <summary>
    /// Counts balloons dropped on boss2. CheckCount acts only when the count equals 3.
    /// </summary>
    int usedBalloon;
    float bossMoveValue;
    void Start () {
        prefabs = GameObject.Find ("Prefabs");
        uiManager = GameObject.Find ("UIManager").GetComponent<UIManager>();
        blockPanel = prefabs.transform.Find ("BlockPanel").gameObject;
    }

    /// <summary>
    /// boss38 rises 8 units per step for 120 steps, which is 960 units. The counter is then reset
    /// to 0 and Clear runs once.
    /// </summary>
    void FixedUpdate () {

        if (bossAway == true && bossMoveValue < 120) {
            boss38.transform.localPosition += new Vector3 (0, 8f, 0);
            bossMoveValue++;
        }else if (bossAway == true && bossMoveValue >= 120) {
            bossAway = false;
            bossMoveValue = 0;
            Clear();
        }
    }

    /// <summary>
    /// The CLEAR key is only raised, never lowered, so it keeps the highest stage number reached.
    /// </summary>
    void Clear () {
        uiManager.StageClear ("cl,go/cl8");
        AudioManager.instance.SoundSE ("GO_a");
        PlayerPrefs.SetInt ("PICTURE20", 1);
        if (PlayerPrefs.GetInt ("CLEAR", 0) < thisStageNo) {
            PlayerPrefs.SetInt ("CLEAR", thisStageNo);
        }
    }
    
    /// <summary>
    /// Moves boss40 and balloon1 to fixed local positions, then calls GetBalloon1 by name after 1
    /// s. blockPanel stays on until BossChange turns it off.
    /// </summary>
    public void TapBalloon1 () {
        blockPanel.SetActive (true);

        boss2.SetActive (false);
        boss40.SetActive (true);
        boss40.transform.localPosition = new Vector3 (-313 , -103, 0);
        balloon1.transform.localPosition = new Vector3 (-401 , 129, 0);

        Invoke("GetBalloon1",1);
        AudioManager.instance.SoundSE ("balloon");
    }

    public void TapBalloon2 () {
        blockPanel.SetActive (true);

        boss2.SetActive (false);
        boss40.SetActive (true);
        boss40.transform.localPosition = new Vector3 (341 , 183, 0);
        balloon2.transform.localPosition = new Vector3 (253 , 413, 0);

        Invoke("GetBalloon2",1);
        AudioManager.instance.SoundSE ("balloon");
    }
    
    public void TapBalloon3 () {
        blockPanel.SetActive (true);

        boss2.SetActive (false);
        boss40.SetActive (true);
        boss40.transform.localPosition = new Vector3 (352 , -114, 0);
        balloon3.transform.localPosition = new Vector3 (261 , 118, 0);

        Invoke("GetBalloon3",1);
        AudioManager.instance.SoundSE ("balloon");
    }

    /// <summary>
    /// The NumberCheck argument follows the balloon: 1, 2 or 3.
    /// </summary>
    void GetBalloon1 () {
        Destroy (balloon1);

        uiManager.OpenDialog ("Item/m65_balloon1_pop");
		uiManager.NumberCheck (1);

        boy3.SetActive (false);
        boy4.SetActive (true);

        BossChange();
    }

    void GetBalloon2 () {
        Destroy (balloon2);

        uiManager.OpenDialog ("Item/m66_balloon2_pop");
		uiManager.NumberCheck (2);

        girl3.SetActive (false);
        girl4.SetActive (true);

        BossChange();
    }

    void GetBalloon3 () {
        Destroy (balloon3);

        uiManager.OpenDialog ("Item/m67_balloon3_pop");
		uiManager.NumberCheck (3);

        ota3.SetActive (false);
        ota4.SetActive (true);

        BossChange();
        // Only the third balloon records ITEM16.
        PlayerPrefs.SetInt("ITEM16",1);
    }

    /// <summary>
    /// Shared ending for all three GetBalloon methods: boss2 comes back and input is unblocked.
    /// </summary>
    void BossChange () {
         boss40.SetActive (false);
         boss2.SetActive (true);
         blockPanel.SetActive (false);
    }
    
    /// <summary>
    /// Failure path: blocks input and swaps boss2 for boss13 before OutFlow plays.
    /// </summary>
    public void TapBucket1 () {
        blockPanel.SetActive (true);
        uiManager.BtnsFalse ();

        boss2.SetActive (false);
        boss13.SetActive (true);

        StartCoroutine (OutFlow ());
    }

    /// <summary>
    /// Waits 1 s, 1 s and then 1.5 s between steps, so StageOut with go3 comes 3.5 s after the tap
    /// and records PICTURE21.
    /// </summary>
    IEnumerator OutFlow () {
        yield return new WaitForSeconds (1f);
        bucket1.SetActive (false);
        bucket4.SetActive (true);

        boss13.SetActive (false);
        boss14.SetActive (true);
        AudioManager.instance.SoundSE ("ex");

        yield return new WaitForSeconds (1);
        buka5.SetActive (false);
        buka6.SetActive (true);
        AudioManager.instance.SoundSE ("boss4");

        yield return new WaitForSeconds (1.5f);
        uiManager.StageOut ("cl,go/go3");
        AudioManager.instance.SoundSE ("GO_a");
        PlayerPrefs.SetInt ("PICTURE21", 1);
    }

    /// <summary>
    /// Called by Stage14_Item1 when its item is dropped on boss2. Ball2ToBoss and Ball3ToBoss do
    /// the same for the other two items.
    /// </summary>
    public void Ball1ToBoss () {
        balloon1_UI.SetActive (true);
        usedBalloon++;
        CheckCount();
        AudioManager.instance.SoundSE ("set");
    }

    public void Ball2ToBoss () {
        balloon2_UI.SetActive (true);
        usedBalloon++;
        CheckCount();
        AudioManager.instance.SoundSE ("set");
    }

    public void Ball3ToBoss () {
        balloon3_UI.SetActive (true);
        usedBalloon++;
        CheckCount();
        AudioManager.instance.SoundSE ("set");
    }

    /// <summary>
    /// Each item destroys itself after it reports, so a count of 3 means three drops. On that drop
    /// the boss flies away and input is blocked for the rest of the stage.
    /// </summary>
    void CheckCount () {
        if (usedBalloon == 3){
            blockPanel.SetActive (true);
            uiManager.BtnsFalse ();

            boss2.SetActive (false);
            boss38.SetActive (true);

            bossAway = true;
            AudioManager.instance.SoundSE ("fly");
        }
    }

}
