/*
 * Runs the stage-6 puzzle, where tap and drag handlers swap active sprites and FixedUpdate moves
 * boss4 and otsu1 by counters toward one of two endings. Tapping the right table leads, after a
 * coroutine, to a 70-step otsu walk and a stage-out screen. Tapping the second left table runs
 * ClearFlow, a 150-step otsu walk, ClearFlow2 and a 50-step boss walk, and then Clear saves
 * progress. The banana drag handlers set two flags in LeaveTable, and TapTable1_L does nothing
 * until both are set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Stage6Manager : MonoBehaviour
{
    //ステージごとにここを変えればOK
    int thisStageNo = 6;

    GameObject prefabs;
    GameObject blockPanel;
    UIManager uiManager;

    public GameObject boss2;
    public GameObject boss4;
    public GameObject boss12;
    public GameObject boss13;
    public GameObject boss14;
    public GameObject boss19;
    public GameObject otsu1;
    public GameObject man4;
    public GameObject man5;
    public GameObject woman1;
    public GameObject woman2;
    public GameObject buka1;
    public GameObject buka2;
    public GameObject table1_R;
    public GameObject table1_L;
    public GameObject banana_a;
    public GameObject banana_b;

    /// <summary>
    /// Each flag enables one counter-driven movement in FixedUpdate. otsuAway and otsuStop share
    /// otsuMoveValue.
    /// </summary>
    bool bossAway, otsuAway, otsuStop;
    bool usedBananaToMan, usedBananaToWoman;
    float bossMoveValue, otsuMoveValue;

    // Start is called before the first frame update
    void Start()
    {
        prefabs = GameObject.Find("Prefabs");
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        blockPanel = prefabs.transform.Find("BlockPanel").gameObject;
    }

    private void FixedUpdate()
    {
        // boss4 moves 13 units left per fixed step, 650 units over 50 steps. The flag is then
        // cleared so Clear runs only once.
        if (bossAway && bossMoveValue < 50)
        {
            boss4.transform.localPosition += new Vector3(-13, 0);
            bossMoveValue++;
        }
        else if (bossAway && bossMoveValue >= 50)
        {
            bossAway = false;
            Clear();
        }

        if (otsuAway && otsuMoveValue < 150)
        {
            otsu1.SetActive(true);
            otsu1.transform.localPosition += new Vector3(10, 0);
            otsuMoveValue++;
        }
        else if (otsuAway && otsuMoveValue >= 150)
        {
            // Clearing the flag before starting ClearFlow2 keeps the coroutine from being started
            // again on the next fixed step.
            otsuAway = false;
            StartCoroutine(ClearFlow2());
        }

        if (otsuStop && otsuMoveValue < 70)
        {
            otsu1.SetActive(true);
            otsu1.transform.localPosition += new Vector3(10, 0);
            otsuMoveValue++;
        }
        else if (otsuStop && otsuMoveValue >= 70)
        {
            // OutFlow1_2 runs 0.5 s after otsu1 has moved 700 units (70 steps of 10).
            otsuStop = false;
            Invoke("OutFlow1_2", 0.5f);
        }
    }

    void Clear()
    {
        uiManager.StageClear("cl,go/cl1"); //画像名入れ替え
        AudioManager.instance.SoundSE("CL_a");
        PlayerPrefs.SetInt("PICTURE6", 1);

        // Progress only rises, so a stored value above 6 is kept.
        if (PlayerPrefs.GetInt("CLEAR",0) < thisStageNo)
        {
            PlayerPrefs.SetInt("CLEAR", thisStageNo);
        }
    }

    IEnumerator ClearFlow2()
    {
        yield return new WaitForSeconds(0.5f);

        boss19.SetActive(false);
        table1_L.SetActive(false);
        boss4.SetActive(true);
        AudioManager.instance.SoundSE("boss4");

        yield return new WaitForSeconds(1f);

        bossAway = true;
        AudioManager.instance.SoundSE("bossAway");
    }

    void OutFlow1_2()
    {
        uiManager.StageOut("cl,go/go3"); //新しい画像
        AudioManager.instance.SoundSE("GO_a");
    }

    //----ボタンイベント----

    public void TapBanana_a()
    {
        Destroy(banana_a);
        uiManager.OpenDialog("Item/m25_banana_pop");
        // Both bananas open the same dialog. They differ in the NumberCheck argument, and only
        // this one records ITEM5.
        uiManager.NumberCheck(1);
        PlayerPrefs.SetInt("ITEM5", 1);
    }

    public void TapBanana_b()
    {
        Destroy(banana_b);
        uiManager.OpenDialog("Item/m25_banana_pop");
        uiManager.NumberCheck(2);
    }

    public void TapTable1_R()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        boss2.SetActive(false);
        boss13.SetActive(true);
        // boss13 is shared with TapTable1_L, which places it at (279, -14), so each caller sets
        // its own position.
        boss13.transform.localPosition = new Vector3(613f, -162f, 0);
        table1_R.SetActive(false);
        StartCoroutine(OutFlow());
        AudioManager.instance.SoundSE("clothe");
    }

    /// <summary>
    /// Runs 1.5 s after the right table is tapped. It ends by setting otsuStop, which hands control
    /// to FixedUpdate for the walk and the stage-out.
    /// </summary>
    IEnumerator OutFlow()
    {
        yield return new WaitForSeconds(1.5f);

        boss13.SetActive(false);
        buka1.SetActive(false);
        buka2.SetActive(true);
        boss14.SetActive(true);
        AudioManager.instance.SoundSE("ex");

        otsuStop = true;
    }

    public void TapTable1_L()
    {
        // Taps do nothing until both the man and the woman have received a banana and left. The
        // action then blocks input for 1 s, after which TapTable1_L_2 brings boss2 back and lifts
        // the block.
        if (usedBananaToMan && usedBananaToWoman)
        {
            blockPanel.SetActive(true);
            table1_L.SetActive(false);
            AudioManager.instance.SoundSE("clothe");
            boss2.SetActive(false);
            boss13.SetActive(true);
            boss13.transform.localPosition = new Vector3(279f, -14f, 0);
            Invoke("TapTable1_L_2", 1f);
        }
    }

    void TapTable1_L_2()
    {
        boss13.SetActive(false);
        boss2.SetActive(true);
        blockPanel.SetActive(false);
    }
    
    public void TapTable2_L()
    {
        blockPanel.SetActive(true);
        boss2.SetActive(false);
        uiManager.BtnsFalse();
        // ClearFlow ends by setting otsuAway, and FixedUpdate carries the sequence on to
        // ClearFlow2 and the boss walk.
        StartCoroutine(ClearFlow());
    }

    IEnumerator ClearFlow()
    {
        boss12.SetActive(true);

        yield return new WaitForSeconds(1.5f);

        boss12.SetActive(false);
        boss19.SetActive(true);

        yield return new WaitForSeconds(1f);

        table1_L.SetActive(true);
        AudioManager.instance.SoundSE("clothe");

        otsuAway = true;
    }

    //----ドラッグイベント----

    public void BananaToMan()
    {
        // Input stays blocked until LeaveTable finishes 1 s later.
        blockPanel.SetActive(true);

        man4.SetActive(false);
        man5.SetActive(true);
        StartCoroutine(LeaveTable("man"));
        AudioManager.instance.SoundSE("set");
    }
    public void BananaToWoman()
    {
        blockPanel.SetActive(true);

        woman1.SetActive(false);
        woman2.SetActive(true);
        StartCoroutine(LeaveTable("woman"));
        AudioManager.instance.SoundSE("set");
    }

    IEnumerator LeaveTable(string gender)
    {
        yield return new WaitForSeconds(1f);

        // Only "man" and "woman" are handled. Any other string sets no flag and leaves blockPanel
        // active.
        if(gender == "man")
        {
            man5.SetActive(false);
            usedBananaToMan = true;
            blockPanel.SetActive(false);
        }else if(gender == "woman")
        {
            woman2.SetActive(false);
            usedBananaToWoman = true;
            blockPanel.SetActive(false);
        }
    }
}
