/*
 * Runs the stage-7 puzzle, which has three endings driven by tap handlers, coroutines and
 * counter-based walks in FixedUpdate. Without the uniform, the first toilet leads through OutFlow1
 * to a 70-step otsu walk and one stage-out. The second toilet then leads through MobsMove to a
 * 42-step police walk and another stage-out. Once the uniform is dragged onto the boss,
 * UniformToBoss sets usedUniform, TapToilet1 is ignored, and the second toilet starts a 150-step
 * otsu walk ending in Clear. The locker taps only show or hide locker1_R and locker1_L.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Stage7Manager : MonoBehaviour
{
    //ステージごとにここを変えればOK
    int thisStageNo = 7;

    GameObject prefabs;
    GameObject blockPanel;
    UIManager uiManager;

    public GameObject boss2;
    public GameObject boss14;
    public GameObject boss20;
    public GameObject boss21;
    public GameObject boss23;
    public GameObject boss24;
    public GameObject otsu1;
    public GameObject mobB1;
    public GameObject mobB2;
    public GameObject buka2;
    public GameObject buka3;
    public GameObject buka4;
    public GameObject police1;
    public GameObject locker1_R;
    public GameObject locker1_L;
    public GameObject uniform1;
    public GameObject toile1;
    public GameObject toile2;

    /// <summary>
    /// otsuStop and otsuAway share otsuMoveValue. Each path places otsu1 at a fixed start position
    /// when it sets its flag.
    /// </summary>
    bool policeStop, otsuStop, otsuAway;
    bool usedUniform;
    float policeMoveValue, otsuMoveValue;

    // Start is called before the first frame update
    void Start()
    {
        prefabs = GameObject.Find("Prefabs");
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        blockPanel = prefabs.transform.Find("BlockPanel").gameObject;
    }

    private void FixedUpdate()
    {
        // Walking 150 steps of 10 from the start (-400, 35) set in TapToilet2 ends at x = 1100
        // before Clear.
        if (otsuAway && otsuMoveValue < 150)
        {
            otsu1.transform.localPosition += new Vector3(10, 0);
            otsuMoveValue++;
        }
        else if (otsuAway && otsuMoveValue >= 150)
        {
            otsuAway = false;
            Clear();
        }

        // Starting at x = -1100 from OutFlow1, 70 steps of 10 end at x = -400, the same x that
        // TapToilet2 uses for the clear walk.
        if (otsuStop && otsuMoveValue < 70)
        {
            otsu1.transform.localPosition += new Vector3(10, 0);
            otsuMoveValue++;
        }
        else if (otsuStop && otsuMoveValue >= 70)
        {
            otsuStop = false;
            Invoke("OutFlow1_2", 0.5f);
        }

        // police1 moves 15 units per step, so 42 steps cover 630 units. OutFlow2 then runs 0.5 s
        // later.
        if(policeStop && policeMoveValue < 42)
        {
            police1.SetActive(true);
            police1.transform.localPosition += new Vector3(15, 0);
            policeMoveValue++;
        }else if(policeStop && policeMoveValue >= 42)
        {
            policeStop = false;
            Invoke("OutFlow2", 0.5f);
        }
    }

    void Clear()
    {
        
        uiManager.StageClear("cl,go/cl3"); 
        AudioManager.instance.SoundSE("CL_b");
        PlayerPrefs.SetInt("PICTURE7", 1);
        PlayerPrefs.SetInt("PICTURE8", 1);

        // Progress only rises, so with CLEAR at 5 it becomes 7.
        if (PlayerPrefs.GetInt("CLEAR",0) < thisStageNo)
        {
            PlayerPrefs.SetInt("CLEAR", thisStageNo);
        }
    }

    void OutFlow1_2()
    {
        uiManager.StageOut("cl,go/go3");
        AudioManager.instance.SoundSE("GO_a");
    }

    void OutFlow2()
    {
        uiManager.StageOut("cl,go/go4"); 
        AudioManager.instance.SoundSE("GO_b");
        // This stage-out records its own picture key, which the otsu stage-out does not.
        PlayerPrefs.SetInt("PICTURE9", 1);
    }

    //----ボタンイベント----

    public void TapLocker1_R()
    {
        // Locker taps only hide or show the locker1 objects and change no puzzle flags.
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

    public void TapUniform1()
    {
        Destroy(uniform1);
        uiManager.OpenDialog("Item/m32_uniform1_pop");
        uiManager.NumberCheck(1);
        PlayerPrefs.SetInt("ITEM6", 1);
    }

    public void TapToilet1()
    {
        // Once the uniform has been used, this toilet ignores taps.
        if (!usedUniform)
        {
            blockPanel.SetActive(true);
            uiManager.BtnsFalse();
            boss2.SetActive(false);
            boss20.SetActive(true);
            AudioManager.instance.SoundSE("set");
            StartCoroutine(OutFlow1());
        }
    }

    IEnumerator OutFlow1()
    {
        yield return new WaitForSeconds(1f);

        buka3.SetActive(true);

        yield return new WaitForSeconds(1f);

        buka3.SetActive(false);
        buka4.SetActive(true);

        yield return new WaitForSeconds(0.5f);

        boss20.SetActive(false);
        boss14.SetActive(true);
        AudioManager.instance.SoundSE("ex");

        yield return new WaitForSeconds(1f);

        buka4.SetActive(false);
        buka2.SetActive(true);
        otsuStop = true;
        otsu1.SetActive(true);
        // otsu1 starts off to the left at x = -1100, so the 70-step walk ends at x = -400.
        otsu1.transform.localPosition = new Vector3(-1100, 110);
    }

    public void TapToilet2()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        // Only UniformToBoss sets usedUniform, and it shows boss23, which this branch swaps for
        // boss24.
        if (usedUniform)
        {
            boss23.SetActive(false);
            boss24.SetActive(true);
            AudioManager.instance.SoundSE("set");
            otsu1.SetActive(true);
            otsu1.transform.localPosition = new Vector3(-400, 35);
            otsuAway = true;
        }
        else
        {
            boss2.SetActive(false);
            boss21.SetActive(true);
            AudioManager.instance.SoundSE("set");
            StartCoroutine(MobsMove());
        }
    }

    IEnumerator MobsMove()
    {
        yield return new WaitForSeconds(1f);

        mobB1.SetActive(false);
        mobB2.SetActive(true);
        // policeStop is set before the last wait, so police1 starts moving while boss21 is still
        // shown for 0.5 s.
        policeStop = true;

        AudioManager.instance.SoundSE("policeStop");
        AudioManager.instance.SoundSE("ex");

        yield return new WaitForSeconds(0.5f);

        boss21.SetActive(false);
        boss14.SetActive(true);
        // boss14 is moved to (650, 165) here, while OutFlow1 activates it without moving it.
        boss14.transform.localPosition = new Vector3(650, 165);
    }
    //----ドラッグイベント----
    public void UniformToBoss()
    {
        boss2.SetActive(false);
        boss23.SetActive(true);
        AudioManager.instance.SoundSE("clothe");
        usedUniform = true;
    }
}
