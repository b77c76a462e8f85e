/*
 * Runs a stage with two endings that both begin at the bench. TapBench alone makes otsu1 walk 70
 * ticks and then end the stage in OutFlow. PaperToBench, called when Stage2_Item2 is dropped on
 * the bench, makes otsu1 walk 150 ticks and leads through ClearFlow and boss4 leaving to Clear.
 * Earlier steps are TapHyakuen, which collects an item, and HyakuenToStore, called when
 * Stage2_Item1 is dropped on the store. Movement runs per tick in FixedUpdate under flags that
 * these handlers set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Stage2Manager : MonoBehaviour
{

    private GameObject prefabs;
    private GameObject blockPanel;
    private UIManager uiManager;

    public GameObject boss2;
    public GameObject boss4;
    public GameObject boss5;
    public GameObject boss6;
    public GameObject otsu1;
    public GameObject otsu2;
    public GameObject bench;
    public GameObject hyakuen;
    public GameObject store;

    bool otsuAway;
    bool otsuStop;
    bool bossAway;
    float otsuMoveValue;
    float bossMoveValue;

    int thisStageNo = 2;

    // Start is called before the first frame update
    void Start()
    {
        prefabs = GameObject.Find("Prefabs");
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        blockPanel = prefabs.transform.Find("BlockPanel").gameObject;
    }

    /// <summary>
    /// otsu1 is activated on every moving tick, so it shows from the first tick of either walk
    /// without the handlers activating it.
    /// </summary>
    void FixedUpdate()
    {
        if (otsuAway)
        {
            if (otsuMoveValue < 150)
            {
                otsu1.SetActive(true);
                otsu1.transform.localPosition += new Vector3(10f, 0f, 0f);
                otsuMoveValue++;
            }
            else if (otsuMoveValue >= 150)
            {
                otsuAway = false;
                StartCoroutine(ClearFlow());
            }
        }

        if (otsuStop)
        {
            if (otsuMoveValue < 70)
            {
                otsu1.SetActive(true);
                otsu1.transform.localPosition += new Vector3(10f, 0f, 0f);
                otsuMoveValue++;
            }
            else if (otsuMoveValue >= 70)
            {
                // OutFlow clears otsuStop before its first wait, so this branch starts it only
                // once.
                StartCoroutine(OutFlow());
            }
        }

        // Moves boss4 50 × 13 = 650 units left, then calls Clear.
        if (bossAway)
        {
            if (bossMoveValue < 50)
            {
                boss4.transform.localPosition += new Vector3(-13f, 0f, 0f);
                bossMoveValue++;
            }
            else if (bossMoveValue >= 50)
            {
                bossAway = false;
                Clear();
            }
        }
    }

    void Clear()
    {
        uiManager.StageClear("cl,go/cl1");
        AudioManager.instance.SoundSE("CL_a");

        // CLEAR is only raised: a value of 1 becomes 2, and 5 is kept.
        if (PlayerPrefs.GetInt("CLEAR", 0) < thisStageNo)
        {
            PlayerPrefs.SetInt("CLEAR", thisStageNo);
        }
    }

    /// <summary>
    /// bossAway is set only after boss4 has shown for one second, so it appears in place before it
    /// moves.
    /// </summary>
    IEnumerator ClearFlow()
    {
        boss6.SetActive(false);
        boss4.SetActive(true);
        AudioManager.instance.SoundSE("boss4");

        yield return new WaitForSeconds(1f);

        bossAway = true;
        AudioManager.instance.SoundSE("bossAway");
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

        //Fをとる
        PlayerPrefs.SetInt("PICTURE2", 1);
    }

    /// <summary>
    /// The ending without the item: boss5 shows, and otsu1 walks 700 units before OutFlow ends the
    /// stage.
    /// </summary>
    public void TapBench()
    {
        blockPanel.SetActive(true);
        boss2.SetActive(false);
        boss5.SetActive(true);

        otsuStop = true;

        uiManager.BtnsFalse();
        AudioManager.instance.SoundSE("set");
    }

    public void TapHyakuen()
    {
        Destroy(hyakuen);
        uiManager.OpenDialog("Item/m06_100yen_pop");
        uiManager.NumberCheck(1);

        //Aをとる
        PlayerPrefs.SetInt("ITEM1", 1);
    }

    /// <summary>
    /// Called when Stage2_Item1 lands on the store. It opens a dialog, records ITEM2 and plays a
    /// sound, and changes no scene object here.
    /// </summary>
    public void HyakuenToStore()
    {
        uiManager.OpenDialog("Item/m08_paper_pop");
        uiManager.NumberCheck(2);

        //Bをとる
        PlayerPrefs.SetInt("ITEM2", 1);
        AudioManager.instance.SoundSE("money");
    }

    /// <summary>
    /// The ending with the item: boss6 shows, and ClearFlow later replaces it with boss4.
    /// </summary>
    public void PaperToBench()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();

        boss2.SetActive(false);
        boss6.SetActive(true);

        otsuAway = true;
        AudioManager.instance.SoundSE("paper");
    }
}
