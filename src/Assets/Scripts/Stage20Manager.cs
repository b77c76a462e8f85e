/*
 * Runs a stage whose ending TapSpa chooses from usedMonkey, a flag only MonkeyToSpa sets;
 * Stage20_Item2 calls MonkeyToSpa when it is dropped on the spa. BananaToTrap, called when
 * Stage20_Item1 is dropped on the trap, plays a timed sequence that ends in GetMonkey. With the
 * flag set, otsu1 walks all the way out and the stage clears. Without it, or after TapTrap1, otsu1
 * walks part way and OutFlow ends the stage. Both walks run per tick in FixedUpdate and share
 * otsuMoveValue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Stage20Manager : MonoBehaviour
{

    private GameObject prefabs;
    private GameObject blockPanel;
    private UIManager uiManager;

    public GameObject boss2;
    public GameObject boss12;
    public GameObject boss19;
    public GameObject boss49;
    public GameObject boss50;
    public GameObject otsu1;
    public GameObject otsu2;
    public GameObject monkey1;
    public GameObject monkey2;
    public GameObject monkey3;
    public GameObject bag2;
    public GameObject bag3;
    public GameObject trap1;
    public GameObject trap2;
    public GameObject trap3;

    bool otsuAway;
    bool otsuStop;
    bool usedMonkey;
    float otsuMoveValue;
    /// <summary>
    /// Set to 2 only on TapSpa's path without the monkey; OutFlow then moves otsu2 to where otsu1
    /// stopped.
    /// </summary>
    int outNo;

    int thisStageNo = 20;

    // Start is called before the first frame update
    void Start()
    {
        prefabs = GameObject.Find("Prefabs");
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        blockPanel = prefabs.transform.Find("BlockPanel").gameObject;
    }

    /// <summary>
    /// otsuAway moves otsu1 150 × 10 = 1500 units right and then clears the stage. otsuStop moves
    /// it 70 × 10 = 700 units and then stops.
    /// </summary>
    void FixedUpdate()
    {
        if (otsuAway)
        {
            if (otsuMoveValue < 150)
            {
                otsu1.transform.localPosition += new Vector3(10f, 0f, 0f);
                otsuMoveValue++;
            }
            else if (otsuMoveValue >= 150)
            {
                otsuAway = false;
                boss49.SetActive(false);
                Clear();
            }
        }

        if (otsuStop)
        {
            if (otsuMoveValue < 70)
            {
                otsu1.transform.localPosition += new Vector3(10f, 0f, 0f);
                otsuMoveValue++;
            }
            else if (otsuMoveValue >= 70)
            {
                // Clearing the flag before starting OutFlow keeps FixedUpdate from starting it
                // again on the next tick.
                otsuStop = false;
                StartCoroutine(OutFlow());
            }
        }
    }

    void Clear()
    {
        uiManager.StageClear("cl,go/cl10");
        AudioManager.instance.SoundSE("GO_a");

        // CLEAR only rises: a value of 15 becomes 20, and 21 is kept.
        if (PlayerPrefs.GetInt("CLEAR", 0) < thisStageNo)
        {
            PlayerPrefs.SetInt("CLEAR", thisStageNo);
        }
    }

    IEnumerator OutFlow()
    {
        yield return new WaitForSeconds(0.5f);

        otsu1.SetActive(false);
        otsu2.SetActive(true);
        AudioManager.instance.SoundSE("question");
        // otsu1 starts at x -404 in TapSpa and walks 700 units, so 296 is the x it reaches; otsu2
        // is placed there to take its place.
        if(outNo == 2)
        {
            otsu2.transform.localPosition = new Vector3(296f, -225.5f, 0f);
        }

        yield return new WaitForSeconds(0.5f);

        uiManager.StageOut("cl,go/go1");
        AudioManager.instance.SoundSE("GO_a");
    }

    /// <summary>
    /// Besides the dialog and the saved flag, bag3 is shown once bag2 is destroyed.
    /// </summary>
    public void TapBag2()
    {
        Destroy(bag2);
        uiManager.OpenDialog("Item/m102_banana2_pop");
        uiManager.NumberCheck(1);
        //Iをとる
        PlayerPrefs.SetInt("ITEM23", 1);

        bag3.SetActive(true);
    }

    public void TapTrap1()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        boss2.SetActive(false);
        boss19.SetActive(true);

        otsu1.SetActive(true);
        otsuStop = true;
        AudioManager.instance.SoundSE("set");
    }

    public void TapSpa()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        boss2.SetActive(false);
        AudioManager.instance.SoundSE("spa");

        // Both branches put otsu1 at (-404, -200), so either walk begins from the same point.
        if (usedMonkey)
        {
            boss49.SetActive(true);
            otsu1.SetActive(true);
            otsu1.transform.localPosition = new Vector3(-404, -200, 0f);
            otsuAway = true;
        }
        else
        {
            boss50.SetActive(true);
            otsu1.SetActive(true);
            otsu1.transform.localPosition = new Vector3(-404, -200, 0f);
            otsuStop = true;
            outNo = 2;
        }
    }

    /// <summary>
    /// blockPanel stays on until GetMonkey turns it off at the end of OpenMonkey, 0.5 + 1 + 1 + 0.5
    /// = 3 seconds later.
    /// </summary>
    public void BananaToTrap()
    {
        blockPanel.SetActive(true);
        trap1.SetActive(false);
        trap2.SetActive(true);
        boss2.SetActive(false);
        boss12.SetActive(true);
        StartCoroutine(OpenMonkey());
        AudioManager.instance.SoundSE("set");
    }

    IEnumerator OpenMonkey()
    {
        yield return new WaitForSeconds(0.5f);

        monkey2.SetActive(true);

        yield return new WaitForSeconds(1f);

        monkey2.SetActive(false);
        monkey1.SetActive(true);

        yield return new WaitForSeconds(1f);

        monkey1.SetActive(false);
        trap2.SetActive(false);
        trap3.SetActive(true);
        AudioManager.instance.SoundSE("drop");

        yield return new WaitForSeconds(0.5f);

        GetMonkey();
    }

    /// <summary>
    /// Hides boss12 and shows boss2 again, undoing the swap made in BananaToTrap.
    /// </summary>
    void GetMonkey()
    {
        uiManager.OpenDialog("Item/m94_monkey1_pop");
        uiManager.NumberCheck(2);
        //Iをとる
        PlayerPrefs.SetInt("ITEM22", 1);

        boss12.SetActive(false);
        boss2.SetActive(true);
        blockPanel.SetActive(false);
    }

    /// <summary>
    /// Only records the flag and plays a sound; nothing moves until TapSpa reads usedMonkey.
    /// </summary>
    public void MonkeyToSpa()
    {
        monkey3.SetActive(true);
        usedMonkey = true;
        AudioManager.instance.SoundSE("spa");
    }
}
