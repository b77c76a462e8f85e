/*
 * Runs stage 4, where different taps lead to different endings. TapEventPoint2 sends otsu1 across
 * the stage; when it arrives, a curtain opens and boss4 appears, walks off and triggers Clear.
 * TapEventPoint1 sends otsu1 partway, and OutFlow1 shows game over go1. TapCurtain1_R opens the
 * right curtain and brings in the police; OutFlow2_2 then shows game over go2 and unlocks
 * PICTURE4. TapCurtain1_L only hides the left curtain and then returns input. FixedUpdate moves
 * each actor by a fixed amount per physics step while its flag is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Stage4Manager : MonoBehaviour
{
    //ステージ番号
    int thisStageNo = 4;

    //UI
    GameObject prefabs;
    GameObject blockPanel;
    UIManager uiManager;

    //オブジェクト
    public GameObject boss2;
    public GameObject boss4;
    public GameObject boss12;
    public GameObject boss13;
    public GameObject boss14;
    public GameObject boss15;
    public GameObject otsu1;
    public GameObject otsu2;
    public GameObject police1;
    public GameObject curtain1_L;
    public GameObject curtain1_R;

    //フラグ
    bool otsuAway;
    bool otsuStop;
    bool bossAway;
    bool policeStop;

    //動き
    float otsuMoveValue = 0;
    float bossMoveValue = 0;
    float policeMoveValue = 0;

    void Start()
    {
        prefabs = GameObject.Find("Prefabs");
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        //UI
        blockPanel = prefabs.transform.Find("BlockPanel").gameObject;
    }

    void FixedUpdate()
    {
        //おつさん行く処理
        if (otsuAway == true && otsuMoveValue < 150)
        {
            // 150 steps of 10 units carry otsu1 1500 local units to the right.
            otsu1.transform.localPosition += new Vector3(10, 0, 0);
            otsuMoveValue++;
        }
        else if (otsuAway == true && otsuMoveValue >= 150)
        {
            otsuAway = false;

            // When otsu1 arrives, the left curtain disappears and boss4 appears. One second later
            // boss4 begins to walk off.
            curtain1_L.SetActive(false);
            boss4.SetActive(true);
            AudioManager.instance.SoundSE("curtain");
            AudioManager.instance.SoundSE("boss4");
            Invoke("BossAwayStart", 1.0f);
        }

        //おつさん行って戻ってくる処理
        if (otsuStop == true && otsuMoveValue < 70)
        {
            otsu1.SetActive(true);
            otsu1.transform.localPosition += new Vector3(10, 0, 0);
            otsuMoveValue++;
        }
        else if (otsuStop == true && otsuMoveValue >= 70)
        {
            // StartCoroutine runs OutFlow1 up to its first yield straight away, so otsuStop is
            // already false at the next step and the coroutine starts only once.
            StartCoroutine(OutFlow1());
        }

        //ボス4帰る処理
        if (bossAway == true && bossMoveValue < 50)
        {
            // 50 steps of -13 move boss4 650 units to the left before Clear.
            boss4.transform.localPosition += new Vector3(-13, 0, 0);
            bossMoveValue++;
        }
        else if (bossAway == true && bossMoveValue >= 50)
        {
            bossAway = false;
            Clear();
        }

        //警察進む処理
        if (policeStop == true && policeMoveValue < 42)
        {
            police1.SetActive(true);
            // 42 steps of 15 bring the police 630 units into the scene.
            police1.transform.localPosition += new Vector3(15, 0, 0);
            policeMoveValue++;
        }
        else if (policeStop == true && policeMoveValue >= 42)
        {
            policeStop = false;
            // The go2 game-over screen follows half a second after the police stop.
            Invoke("OutFlow2_2", 0.5f);
        }
    }

    //ステージクリア
    void Clear()
    {
        uiManager.StageClear("cl,go/cl1");
        AudioManager.instance.SoundSE("CL_a");
        // CLEAR is only raised: a saved 3 becomes 4, while a higher value is kept.
        if (PlayerPrefs.GetInt("CLEAR", 0) < thisStageNo)
        {
            PlayerPrefs.SetInt("CLEAR", thisStageNo);
        }
    }

    void BossAwayStart()
    {
        bossAway = true;
        AudioManager.instance.SoundSE("bossAway");
    }

    IEnumerator OutFlow1()
    {
        otsuStop = false;
        yield return new WaitForSeconds(0.5f);
        otsu1.SetActive(false);
        otsu2.SetActive(true);
        AudioManager.instance.SoundSE("question");
        yield return new WaitForSeconds(1f);
        uiManager.StageOut("cl,go/go1");
        AudioManager.instance.SoundSE("GO_a");
    }

    void OutFlow2_2()
    {
        uiManager.StageOut("cl,go/go2");
        AudioManager.instance.SoundSE("GO_b");
        // This picture is unlocked by the police ending, not by clearing the stage.
        PlayerPrefs.SetInt("PICTURE4", 1);
    }

    //警察を出す
    public void TapEventPoint1()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        boss2.SetActive(false);
        boss15.SetActive(true);
        // Starts the 70-step partial walk that leads to OutFlow1.
        otsuStop = true;
        AudioManager.instance.SoundSE("set");
    }

    public void TapCurtain1_L()
    {
        blockPanel.SetActive(true);
        boss2.SetActive(false);
        boss13.SetActive(true);
        // The pose is placed at x 252 beside the left curtain; the right-curtain tap uses x 437.
        boss13.transform.localPosition = new Vector3(252f, 106f, 0);
        StartCoroutine(TapCurtain1_L_2());
    }

    IEnumerator TapCurtain1_L_2()
    {
        yield return new WaitForSeconds(0.5f);
        curtain1_L.SetActive(false);
        AudioManager.instance.SoundSE("curtain");
        yield return new WaitForSeconds(0.5f);
        boss13.SetActive(false);
        boss2.SetActive(true);
        // The left-curtain tap is the one path here that gives input back to the player.
        blockPanel.SetActive(false);
    }

    //おつさんの「警察？」
    public void TapEventPoint2()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        boss2.SetActive(false);
        boss12.SetActive(true);
        AudioManager.instance.SoundSE("set");
        Invoke("TapEventPoint2_2", 1.5f);
    }

    void TapEventPoint2_2()
    {
        curtain1_L.SetActive(true);
        AudioManager.instance.SoundSE("curtain");
        boss12.SetActive(false);
        otsu1.SetActive(true);
        // Otsu1 is moved to its starting point before the 150-step walk begins.
        otsu1.transform.localPosition = new Vector3(-204f, -100f, 0);
        otsuAway = true;
    }

    //出口
    public void TapCurtain1_R()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        boss2.SetActive(false);
        boss13.SetActive(true);
        boss13.transform.localPosition = new Vector3(437f, 106f, 0);
        StartCoroutine(OutFlow2());
    }

    IEnumerator OutFlow2()
    {
        yield return new WaitForSeconds(0.5f);
        curtain1_R.SetActive(false);
        AudioManager.instance.SoundSE("curtain");
        yield return new WaitForSeconds(0.5f);
        boss13.SetActive(false);
        boss14.SetActive(true);
        // Starts the 42-step police walk in FixedUpdate.
        policeStop = true;
        AudioManager.instance.SoundSE("policeStop");
        AudioManager.instance.SoundSE("ex");
    }
}
