/*
 * Runs stage 16. Tap and drag handlers switch which boss, otsu, sheep and locker objects are
 * active. FixedUpdate moves sprites one step at a time while the otsuAway, otsuStop or bossAway
 * flag is set. Each shaved sheep raises usedShaver, and TapEventPoint picks its outcome from that
 * count: after one shave the stage ends through Out(0), and after two, boss4 slides off and Clear
 * records the stage. blockPanel is shown as each scripted sequence starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage16Manager : MonoBehaviour {

    GameObject prefabs,blockPanel;
    UIManager uiManager;
    const int thisStageNo = 16;
    public GameObject boss2, boss4, boss5, boss13, boss14, boss44, boss60;
    public GameObject otsu1, otsu2, buka1, buka2;
    public GameObject locker1_L, locker1_R;
    public GameObject shaver;
    public GameObject sheep1_L, sheep1_R, sheep2_L, sheep2_R,wool1 ,wool2;

    bool otsuAway = false;
    bool otsuStop = false;
    bool bossAway = false;
    bool otsu2set = false;
    float otsuMoveValue = 0;
    float bossMoveValue = 0;
    /// <summary>
    /// Counts the sheep shaved so far. AfterUsedShaver adds one per use, and TapEventPoint and
    /// WoolSetting branch only on the values 1 and 2.
    /// </summary>
    int usedShaver = 0;

    void Start () {
        prefabs = GameObject.Find("Prefabs");
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        blockPanel = prefabs.transform.Find("BlockPanel").gameObject;
	}

    /// <summary>
    /// Each physics step advances every active walk once: otsu1 moves 10 units right and boss4
    /// moves 13 units left. The away walk ends after 150 steps (1500 units), the stop walk after 70
    /// steps (700 units) and boss4's exit after 50 steps (650 units). Both otsu walks share
    /// otsuMoveValue, and nothing here resets it.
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
            boss5.SetActive(false);
            boss4.SetActive(true);
            AudioManager.instance.SoundSE("boss4");
            Invoke("BossSet", 1f);

        }

        if(otsuStop && otsuMoveValue < 70)
        {
            otsu1.transform.localPosition += new Vector3(10, 0, 0);
            otsuMoveValue += 1;
        }else if(otsuStop && otsuMoveValue >= 70)
        {
            otsuStop = false;
            // otsu2set is set only by the first-shave branch of TapEventPoint. It leads to the
            // ending that swaps in otsu2 and sets PICTURE24; otherwise PICTURE23 is set.
            if(otsu2set)
            {
                StartCoroutine(Out(0));
            }else
            {
                StartCoroutine(Out(1));
            }
            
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
        // CLEAR keeps the highest stage cleared and only rises. A stored 12 becomes 16, a stored
        // 20 stays 20, and a missing key reads as 0.
        if (PlayerPrefs.GetInt("CLEAR", 0) < thisStageNo)
        {
            PlayerPrefs.SetInt("CLEAR", thisStageNo);
        }
    }

    void BossSet()
    {
        bossAway = true;
        AudioManager.instance.SoundSE("bossAway");
    }

    /// <summary>
    /// outNo picks the failure ending. 0 shows otsu2 and sets PICTURE24 after 1.5 seconds, and 1
    /// sets PICTURE23 after 0.5 seconds. Any other value goes straight to StageOut and sets no
    /// picture flag.
    /// </summary>
    IEnumerator Out(int outNo)
    {
        if(outNo == 0)
        {
            yield return new WaitForSeconds(0.5f);
            otsu1.SetActive(false);
            otsu2.SetActive(true);
            AudioManager.instance.SoundSE("question");
            yield return new WaitForSeconds(1f);
            PlayerPrefs.SetInt("PICTURE24", 1);
        }else if(outNo == 1)
        {
            yield return new WaitForSeconds(0.5f);
            PlayerPrefs.SetInt("PICTURE23", 1);
        }
        
        uiManager.StageOut("cl,go/go1");
        AudioManager.instance.SoundSE("GO_a");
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

    public void TapLocker1_R()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        boss2.SetActive(false);
        boss13.SetActive(true);
        StartCoroutine(OpenLocker());
    }

    IEnumerator OpenLocker()
    {
        yield return new WaitForSeconds(1f);
        locker1_R.SetActive(false);
        AudioManager.instance.SoundSE("locker");
        yield return new WaitForSeconds(0.5f);
        boss13.SetActive(false);
        boss14.SetActive(true);
        AudioManager.instance.SoundSE("ex");
        yield return new WaitForSeconds(0.5f);
        buka1.SetActive(false);
        buka2.SetActive(true);
        otsu1.SetActive(true);
        otsuStop = true;
    }

    public void TapShaver()
    {
        // The pickup is destroyed rather than hidden, so this tap can run only once per scene
        // load.
        Destroy(shaver);
        uiManager.OpenDialog("Item/m72_shaver_pop");
        uiManager.NumberCheck(1);
        PlayerPrefs.SetInt("ITEM17", 1);
    }

    /// <summary>
    /// Does nothing before the first shave or after a third. At count 1, otsu1 starts at
    /// (-401,-173) and walks 700 units, then Out(0) runs. At count 2, it starts at (-570,-170) and
    /// walks 1500 units before boss4 takes over.
    /// </summary>
    public void TapEventPoint()
    {
        if(usedShaver==1)
        {
            blockPanel.SetActive(true);
            uiManager.BtnsFalse();
            boss2.SetActive(false);
            boss5.SetActive(true);
            otsu1.SetActive(true);
            otsu1.transform.localPosition = new Vector3(-401, -173, 0);
            otsuStop = true;
            otsu2set = true;
            AudioManager.instance.SoundSE("set");
        }else if(usedShaver==2)
        {
            blockPanel.SetActive(true);
            uiManager.BtnsFalse();
            boss2.SetActive(false);
            boss5.SetActive(true);
            otsuAway = true;
            otsu1.SetActive(true);
            otsu1.transform.localPosition = new Vector3(-570, -170, 0);
            AudioManager.instance.SoundSE("set");
        }
        
    }

    public void ShaverToBoss()
    {
        blockPanel.SetActive(true);
        boss2.SetActive(false);
        boss60.SetActive(true);
        Invoke("Out2", 1.5f);
        AudioManager.instance.SoundSE("shaver");
    }

    void Out2()
    {
        uiManager.StageOut("cl,go/go10");
        AudioManager.instance.SoundSE("CL_d");
        PlayerPrefs.SetInt("PICTURE25", 1);
    }

    public void ShaverToSheep1_R()
    {
        StartCoroutine(AfterUsedShaver("R"));
    }

    public void ShaverToSheep1_L()
    {
        StartCoroutine(AfterUsedShaver("L"));
    }

    /// <summary>
    /// sheeps picks the sheep, and boss44 is moved beside it before the 1.5 second wait. The count
    /// rises after the branch, so any string other than "R" or "L" still counts as a shave, with no
    /// wait. WoolSetting runs after the increment because it reads the new count.
    /// </summary>
    IEnumerator AfterUsedShaver(string sheeps)
    {
        blockPanel.SetActive(true);
        boss2.SetActive(false);
        boss44.SetActive(true);
        AudioManager.instance.SoundSE("shaver");
        if(sheeps == "R")
        {
            boss44.transform.localPosition = new Vector3(540, -53, 0);
            yield return new WaitForSeconds(1.5f);
            sheep1_R.SetActive(false);
            sheep2_R.SetActive(true);
        }else if(sheeps == "L")
        {
            boss44.transform.localPosition = new Vector3(180, 57, 0);
            yield return new WaitForSeconds(1.5f);
            sheep1_L.SetActive(false);
            sheep2_L.SetActive(true);
        }
        usedShaver +=1;
        WoolSetting();
        boss44.SetActive(false);
        boss2.SetActive(true);
        blockPanel.SetActive(false);
    }

    void WoolSetting()
    {
        if(usedShaver == 1)
        {
            wool1.SetActive(true);
        }else if(usedShaver == 2)
        {
            wool2.SetActive(true);
        }
    }

}
