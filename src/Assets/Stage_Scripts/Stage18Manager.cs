/*
 * Runs stage 18 through hammer and crack actions. Hammering the left crack breaks it into crack2
 * and gives control back; TapCrack2 then starts otsu1's 150-step walk, after which boss4 slides
 * off over 50 steps and Clear records the stage and PICTURE27. TapCrack1_L instead starts a
 * 70-step walk that ends in OutFlow. Hammering the right crack ends the stage through Out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Stage18Manager : MonoBehaviour {

    GameObject prefabs, blockPanel;
    UIManager uiManager;
    const int thisStageNo = 18;
    public GameObject boss2, boss4, boss14, boss42, boss48, boss61, boss62;
    public GameObject otsu1, otsu2;
    public GameObject locker1_R, locker1_L;
    public GameObject hummer;
    public GameObject crack1_R, crack1_L, crack2, crack3, crack4;

    /// <summary>
    /// Walk flags and step counters read by FixedUpdate. otsuMoveValue is shared by both otsu1
    /// walks and is never reset here.
    /// </summary>
    bool otsuAway = false;
    bool otsuStop = false;
    bool bossAway = false;
    float otsuMoveValue = 0;
    float bossMoveValue = 0;

	// Use this for initialization
	void Start () {
        prefabs = GameObject.Find("Prefabs");
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        blockPanel = prefabs.transform.Find("BlockPanel").gameObject;
	}

    /// <summary>
    /// Per physics step, otsu1 moves 10 units right and boss4 moves 13 units left. The away walk
    /// stops at 150 steps (1500 units) and calls ChangeBoss a second later. The stop walk stops at
    /// 70 steps (700 units) and runs OutFlow. boss4's exit stops at 50 steps (650 units) and calls
    /// Clear.
    /// </summary>
    private void FixedUpdate()
    {
        if(otsuAway && otsuMoveValue < 150)
        {
            otsu1.transform.localPosition += new Vector3(10, 0, 0);
            otsuMoveValue += 1;
        }else if(otsuAway && otsuMoveValue >= 150)
        {
            otsuAway = false;
            boss48.SetActive(false);
            boss4.SetActive(true);
            AudioManager.instance.SoundSE("boss4");
            Invoke("ChangeBoss", 1f);

        }

        if(otsuStop && otsuMoveValue < 70)
        {
            otsu1.transform.localPosition += new Vector3(10, 0, 0);
            otsuMoveValue += 1;
        }else if(otsuStop && otsuMoveValue >= 70)
        {
            otsuStop = false;

            StartCoroutine(OutFlow());
            
        }

        if(bossAway && bossMoveValue < 50)
        {
            boss4.transform.localPosition += new Vector3(-13, 0, 0);
            bossMoveValue += 1;
        }else if(bossAway && bossMoveValue >= 50)
        {
            bossAway = false;
            Clear();
        }
    }

    void Clear()
    {
        uiManager.StageClear("cl,go/cl1");
        AudioManager.instance.SoundSE("CL_a");
        PlayerPrefs.SetInt("PICTURE27", 1);
        // CLEAR keeps the highest stage cleared: a stored 5 becomes 18, and a stored 25 stays 25.
        if (PlayerPrefs.GetInt("CLEAR", 0) < thisStageNo)
        {
            PlayerPrefs.SetInt("CLEAR", thisStageNo);
        }
    }

    void ChangeBoss()
    {
        bossAway = true;
        AudioManager.instance.SoundSE("bossAway");
    }

    /// <summary>
    /// otsu2 replaces otsu1 half a second in, and StageOut follows one second later.
    /// </summary>
    IEnumerator OutFlow()
    {
        yield return new WaitForSeconds(0.5f);
        otsu1.SetActive(false);
        otsu2.SetActive(true);
        AudioManager.instance.SoundSE("question");
        yield return new WaitForSeconds(1f);
        uiManager.StageOut("cl,go/go1");
        AudioManager.instance.SoundSE("GO_a");
    }

    //ロッカー
    public void TapLocker1_R()
    {
        locker1_R.SetActive(false);
        AudioManager.instance.SoundSE("locker");
    }

    public void TapLocker2_R()
    {
        locker1_R.SetActive(true);
        AudioManager.instance.SoundSE("locker");
    }

    public void TapLocker1_L()
    {
        locker1_L.SetActive(false);
        AudioManager.instance.SoundSE("locker");
    }

    public void TapLocker2_L()
    {
        locker1_L.SetActive(true);
        AudioManager.instance.SoundSE("locker");
    }

    public void TapHummer()
    {
        // The hammer is destroyed rather than hidden, so it can be picked up only once per scene
        // load.
        Destroy(hummer);
        uiManager.OpenDialog("Item/m88_hummer_pop");
        uiManager.NumberCheck(1);
        PlayerPrefs.SetInt("ITEM20", 1);
    }

    public void TapCrack1_L()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        boss2.SetActive(false);
        boss42.SetActive(true);
        otsu1.SetActive(true);
        otsuStop = true;
        AudioManager.instance.SoundSE("set");
    }

    public void TapCrack2()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        boss2.SetActive(false);
        boss48.SetActive(true);
        otsu1.SetActive(true);
        otsuAway = true;
        AudioManager.instance.SoundSE("set");
    }

    /// <summary>
    /// Right-crack path that ends the stage: boss61 is placed at (604,157), then Out plays the
    /// break.
    /// </summary>
    public void HummerToCrack_R()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        boss2.SetActive(false);
        boss61.SetActive(true);
        boss61.transform.localPosition = new Vector3(604, 157, 0);
        StartCoroutine(Out());
    }

    /// <summary>
    /// Each step is timed from the start: crack3 and boss62 appear at 1 second, crack4 and boss14
    /// at 2.5 seconds, and StageOut with PICTURE26 at 3.5 seconds.
    /// </summary>
    IEnumerator Out()
    {
        yield return new WaitForSeconds(1f);
        boss61.SetActive(false);
        boss62.SetActive(true);
        boss62.transform.localPosition = new Vector3(573, 163, 0);
        crack1_R.SetActive(false);
        crack3.SetActive(true);
        AudioManager.instance.SoundSE("otoshi");
        yield return new WaitForSeconds(1.5f);
        crack3.SetActive(false);
        crack4.SetActive(true);
        boss62.SetActive(false);
        boss14.SetActive(true);
        AudioManager.instance.SoundSE("ex");
        yield return new WaitForSeconds(1f);
        uiManager.StageOut("cl,go/go1");
        AudioManager.instance.SoundSE("GO_a");
        PlayerPrefs.SetInt("PICTURE26", 1);
    }

    public void HummerToCrack_L()
    {
        blockPanel.SetActive(true);
        boss2.SetActive(false);
        boss61.SetActive(true);
        boss61.transform.localPosition = new Vector3(-239, 217, 0);
        StartCoroutine(BreakCrack_L());
    }

    /// <summary>
    /// Follows the same timing as Out for the first 2.5 seconds. It then leaves crack2 showing,
    /// restores boss2 and hides blockPanel instead of ending the stage.
    /// </summary>
    IEnumerator BreakCrack_L()
    {
        yield return new WaitForSeconds(1f);
        boss61.SetActive(false);
        boss62.SetActive(true);
        boss62.transform.localPosition = new Vector3(-270, 223, 0);
        crack1_L.SetActive(false);
        crack2.SetActive(true);
        AudioManager.instance.SoundSE("otoshi");
        yield return new WaitForSeconds(1.5f);
        boss62.SetActive(false);
        boss2.SetActive(true);
        blockPanel.SetActive(false);
    }
}
