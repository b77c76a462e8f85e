/*
 * Runs the stage-5 puzzle. Tap handlers swap which boss and otsu sprites are active, and
 * FixedUpdate then walks otsu1 across the screen. The end of that walk decides between a stage
 * clear and a stage-out. PaintToBoss2 sets usedPaint, and TapStatue2 reads it to choose which of
 * the two walks to start. Clear saves progress to PlayerPrefs, and the stage start and each
 * outcome are logged as custom analytics events.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
public class Stage5Manager : MonoBehaviour
{
    //ステージごとにここを変えればOK
    int thisStageNo = 5;

    GameObject prefabs;
    GameObject blockPanel;
    UIManager uiManager;

    public GameObject boss2;
    public GameObject boss16;
    public GameObject boss17;
    public GameObject boss18;
    public GameObject otsu1;
    public GameObject otsu2;
    public GameObject statue2;

    public GameObject paint;


    /// <summary>
    /// Each flag turns on one walk in FixedUpdate. Both walks advance the same otsuMoveValue
    /// counter, nothing resets it, and each TapStatue2 call sets only one of the flags.
    /// </summary>
    bool otsuAway, otsuStop;
    bool usedPaint;
    float otsuMoveValue;

    // Start is called before the first frame update
    void Start()
    {
        prefabs = GameObject.Find("Prefabs");
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        blockPanel = prefabs.transform.Find("BlockPanel").gameObject;

        SendAnalytics("Start");
    }

    private void FixedUpdate()
    {
        // otsu1 moves 10 units right per fixed step. After 150 steps (1500 units, about 3 s at the
        // default 0.02 s timestep) the flag is cleared and Clear runs 1 s later.
        if (otsuAway && otsuMoveValue < 150)
        {
            otsu1.SetActive(true);
            otsu1.transform.localPosition += new Vector3(10, 0);
            otsuMoveValue++;
        }else if(otsuAway && otsuMoveValue >= 150)
        {
            otsuAway = false;
            Invoke("Clear", 1f);
        }

        // The stop walk ends after 70 steps (700 units). OutFlow clears otsuStop before its first
        // yield, so the coroutine is started only once even though this branch is checked every
        // fixed step.
        if(otsuStop && otsuMoveValue < 70)
        {
            otsu1.SetActive(true);
            otsu1.transform.localPosition += new Vector3(10, 0);
            otsuMoveValue++;
        }else if(otsuStop && otsuMoveValue >= 70)
        {
            StartCoroutine(OutFlow());
        }
    }

    void Clear()
    {
        uiManager.StageClear("cl,go/cl2"); //画像名入れ替え
        AudioManager.instance.SoundSE("GO_a");
        PlayerPrefs.SetInt("PICTURE5", 1);
        SendAnalytics("CL");

        // Progress only rises: with CLEAR at 3 it becomes 5, and with CLEAR at 7 it stays 7.
        if (PlayerPrefs.GetInt("CLEAR",0) < thisStageNo)
        {
            PlayerPrefs.SetInt("CLEAR", thisStageNo);
        }
    }

    IEnumerator OutFlow()
    {
        otsuStop = false;

        yield return new WaitForSeconds(0.5f);

        otsu1.SetActive(false);
        otsu2.SetActive(true);
        AudioManager.instance.SoundSE("question");

        yield return new WaitForSeconds(1f);

        uiManager.StageOut("cl,go/go1");
        AudioManager.instance.SoundSE("GO_a");
        SendAnalytics("GO");
    }

    //----ボタンイベント----

    public void TapPaint()
    {
        // Picking up the paint removes it from the scene and stores ITEM4 as 1 in PlayerPrefs.
        Destroy(paint);
        uiManager.OpenDialog("Item/m23_paint_pop");
        uiManager.NumberCheck(1);
        PlayerPrefs.SetInt("ITEM4", 1);
    }

    public void TapStatue2()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        // Only PaintToBoss2 sets usedPaint, so the clear path needs the paint applied before the
        // statue is tapped.
        if (usedPaint)
        {
            boss17.SetActive(false);
            boss18.SetActive(true);
            otsuAway = true;
        }
        else
        {
            boss2.SetActive(false);
            boss16.SetActive(true);
            otsuStop = true;
        }
        AudioManager.instance.SoundSE("set");
    }

    public void PaintToBoss2()
    {
        boss2.SetActive(false);
        boss17.SetActive(true);
        AudioManager.instance.SoundSE("paint");
        usedPaint = true;
    }

    //----解析イベントログ----

    private void SendAnalytics(string action)
    {
        // The parameter key names this stage, and its value is the action this class passes in:
        // Start, CL or GO.
        string eventName = "ST1-8";

        var parameters = new Dictionary<string, object>
        {
            { "Stage5", action },
        };
        AnalyticsEvent.Custom(eventName, parameters);
    }
}
