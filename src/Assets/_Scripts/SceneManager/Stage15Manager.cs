/*
 * Runs stage 15. Locker halves open and close, the stand can be picked up and placed, and three
 * event points lead to different endings. TapEventPoint2 branches on usedStand: with the stand
 * placed, otsu walks 150 steps and the stage clears; without it, otsu stops after 70 steps and
 * OutFlow ends the stage. Event points 1 and 3 both go through BossChange, which sends police1
 * across for 42 steps and then calls Out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Stage15Manager : MonoBehaviour {
    private int thisStageNo = 15;
    GameObject prefabs;
    GameObject blockPanel;
    UIManager uiManager;
    public GameObject boss2,boss13,boss16,boss41,boss42,otsu1,otsu2,police1,locker1_L,locker1_R,stand;
    /// <summary>
    /// usedStand is set only by StandToMark. The other three flags start the FixedUpdate motions.
    /// </summary>
    bool otsuAway,otsuStop,policeStop,usedStand;
    float otsuMoveValue,policeMoveValue;
    void Start () {
        prefabs = GameObject.Find ("Prefabs");
        uiManager = GameObject.Find ("UIManager").GetComponent<UIManager>();
        blockPanel = prefabs.transform.Find ("BlockPanel").gameObject;
    }

    /// <summary>
    /// Three independent motions step each fixed update. otsuAway moves 10 units for 150 steps and
    /// then calls Clear. otsuStop uses the same counter for 70 steps and then starts OutFlow.
    /// Police moves 15 units for 42 steps, which is 630 units, and then calls Out after 0.8 s.
    /// </summary>
    void FixedUpdate () {
        if (otsuAway == true && otsuMoveValue < 150) {
            otsu1.SetActive (true);
            otsu1.transform.localPosition += new Vector3 (10.0f, 0, 0);
            otsuMoveValue++;
        } else if (otsuAway == true && otsuMoveValue >= 150) {
            otsuAway = false;
            Clear();
        }
         if (otsuStop == true && otsuMoveValue < 70) {
            otsu1.SetActive (true);
            otsu1.transform.localPosition += new Vector3 (10.0f, 0, 0);
            otsuMoveValue++;
        } else if (otsuStop == true && otsuMoveValue >= 70) {
            otsuStop = false;
            StartCoroutine (OutFlow ());
        }

        if (policeStop == true && policeMoveValue < 42) {
            police1.transform.localPosition += new Vector3 (15f, 0, 0);
            policeMoveValue++;
        } else if (policeStop == true && policeMoveValue >= 42) {
            policeStop = false;
            Invoke ("Out",0.8f);
        }
    }

    /// <summary>
    /// Clears with cl9 and raises CLEAR to 15 only when the stored value is lower.
    /// </summary>
    void Clear () {
        uiManager.StageClear ("cl,go/cl9");
        AudioManager.instance.SoundSE ("CL_e");
        if (PlayerPrefs.GetInt ("CLEAR", 0) < thisStageNo) {
            PlayerPrefs.SetInt ("CLEAR", thisStageNo);
        }
    }

    /// <summary>
    /// Failure ending reached through the police motion; it also records PICTURE22.
    /// </summary>
    void Out () {
        uiManager.StageOut ("cl,go/go8");
        AudioManager.instance.SoundSE ("GO_a");
        PlayerPrefs.SetInt ("PICTURE22", 1);
    }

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
    /// Hides one locker half. TapLocker2_L and TapLocker2_R show the halves again.
    /// </summary>
    public void TapLocker1_L () {
        locker1_L.SetActive (false);
        AudioManager.instance.SoundSE ("locker");
    }
    
    public void TapLocker1_R () {
        locker1_R.SetActive (false);
        AudioManager.instance.SoundSE ("locker");
    }

    public void TapLocker2_L () {
        locker1_L.SetActive (true);
        AudioManager.instance.SoundSE ("locker");
    }
    
    public void TapLocker2_R () {
        locker1_R.SetActive (true);
        AudioManager.instance.SoundSE ("locker");
    }

    /// <summary>
    /// The stand is hidden rather than destroyed, because StandToMark reactivates it at the mark.
    /// </summary>
    public void TapStand () {
        stand.SetActive (false);

        uiManager.OpenDialog ("Item/m68_stand_pop");
		uiManager.NumberCheck (1);
    }

    /// <summary>
    /// Moves boss13 to (-206, 36) before BossChange(1) shifts boss41 to (-219, 36).
    /// </summary>
    public void TapEventPoint1 () {
        blockPanel.SetActive (true);
        uiManager.BtnsFalse ();
        
        boss2.SetActive (false);
        boss13.SetActive (true);
        boss13.transform.localPosition = new Vector3 (-206 , 36 ,0);
        StartCoroutine (BossChange (1));


        AudioManager.instance.SoundSE ("set");
    }

    /// <summary>
    /// Takes the usedStand branch: boss42 with otsuAway leads to Clear, and boss16 with otsuStop
    /// leads to OutFlow.
    /// </summary>
    public void TapEventPoint2 () {
        blockPanel.SetActive (true);
        uiManager.BtnsFalse ();
        boss2.SetActive (false);

        AudioManager.instance.SoundSE ("set");

        if (usedStand == true) {
            boss42.SetActive (true);
            otsuAway = true;
        }else {
            boss16.SetActive (true);
            otsuStop = true;
        }
    }

    public void TapEventPoint3 () {
        blockPanel.SetActive (true);
        uiManager.BtnsFalse ();
        
        boss2.SetActive (false);
        boss13.SetActive (true);

        StartCoroutine (BossChange (3));

        AudioManager.instance.SoundSE ("set");
    }
    
    /// <summary>
    /// Starts the police motion at once. pointNo 3 moves police1 before the 0.5 s wait, and pointNo
    /// 1 moves boss41 after it. Any other value keeps the current positions.
    /// </summary>
    IEnumerator BossChange (int pointNo) {
        police1.SetActive (true);
        policeStop = true;
        AudioManager.instance.SoundSE ("policeStop");
        AudioManager.instance.SoundSE ("ex");
        if (pointNo == 3){
            police1.transform.localPosition = new Vector3 (-439, 153 ,0);
        }
        yield return new WaitForSeconds (0.5f);
        boss13.SetActive (false);
        boss41.SetActive (true);
        if (pointNo == 1){
            boss41.transform.localPosition = new Vector3 (-219 , 36 ,0);
        }
    }

    /// <summary>
    /// Called by Stage15_Item1 on a drop. It places the stand at (152, 109) and sets usedStand,
    /// which TapEventPoint2 reads.
    /// </summary>
    public void StandToMark () {
         stand.SetActive (true);
         stand.transform.localPosition = new Vector3 (152 , 109, 0);
         usedStand = true;
         AudioManager.instance.SoundSE ("set");
    }

}
