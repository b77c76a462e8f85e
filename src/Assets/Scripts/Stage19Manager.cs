/*
 * Runs one puzzle stage through tap and drop handlers that swap which scene objects are active,
 * then hand off to movement that FixedUpdate advances one step per tick under flags. Each ending
 * sets resultNo before otsu1 starts walking, and Flow reads it once the walk ends: 1 leads to a
 * stage-out, 2 to a climb and a later stage-out, and 3 to a climb, ClearFlow and boss4 leaving.
 * TapBench picks 2 or 3 from usedGrass, which only GrassToHole sets, after ScoopToCrack has shown
 * hole3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Stage19Manager : MonoBehaviour
{

    private GameObject prefabs;
    private GameObject blockPanel;
    private UIManager uiManager;

    public GameObject boss2;
    public GameObject boss4;
    public GameObject boss13;
    public GameObject boss14;
    public GameObject boss43;
    public GameObject boss45;
    public GameObject otsu1;
    public GameObject otsu2;
    public GameObject otsu3;
    public GameObject otsu4;
    public GameObject buka2;
    public GameObject buka7;
    public GameObject buka8;
    public GameObject crack5;
    public GameObject hole3;
    public GameObject grass1_U;
    public GameObject grass1_L;
    public GameObject trashbox1;
    public GameObject trashbox2;
    public GameObject scoop;
    public GameObject grass2;

    /// <summary>
    /// These flags pick which movement FixedUpdate advances. otsuMoveValue counts ticks for
    /// whichever otsu phase is running and is reset to 0 between the phases that reuse it.
    /// </summary>
    bool otsuAtack;
    bool otsuAtackFix;
    bool otsuStop;
    bool bossAway;
    bool usedGrass;
    float otsuMoveValue;
    float bossMoveValue;
    /// <summary>
    /// The chosen ending: TapGrass_2 sets 1 and TapBench sets 2 or 3. Flow and the otsuAtackFix
    /// branch read it.
    /// </summary>
    int resultNo;

    int thisStageNo = 19;

    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find returns only active objects, while Transform.Find on the parent also
        // reaches inactive children, so BlockPanel is looked up through Prefabs.
        prefabs = GameObject.Find("Prefabs");
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        blockPanel = prefabs.transform.Find("BlockPanel").gameObject;
    }

    /// <summary>
    /// Each branch moves an object a fixed step per physics tick and counts the ticks. Distances
    /// are step times count: the walk is 70 × 10 = 700 units right and the climb is 25 × 4.8 = 120
    /// units up.
    /// </summary>
    void FixedUpdate()
    {
        if (otsuStop)
        {
            if (otsuMoveValue < 70)
            {
                otsu1.transform.localPosition += new Vector3(10f, 0f, 0f);
                otsuMoveValue++;
            }
            else if (otsuMoveValue >= 70)
            {
                otsuStop = false;
                otsuMoveValue = 0;
                // The counter is reset before Flow runs so that the climb Flow may start counts
                // from 0.
                StartCoroutine(Flow());
            }
        }

        if (otsuAtack)
        {
            if (otsuMoveValue < 25)
            {
                otsu3.transform.localPosition += new Vector3(0f, 4.8f, 0f);
                otsuMoveValue++;
            }
            else if (otsuMoveValue >= 25)
            {
                otsuMoveValue = 0;
                otsuAtack = false;
                otsuAtackFix = true;
            }
        }

        // For resultNo 2, otsu3 moves 25 more steps, ending 138 right and 98 up, and the stage-out
        // follows half a second later. For resultNo 3 the counter is still 0 from the reset at the
        // end of the climb, so ClearFlow starts on the first tick with no extra movement.
        if (otsuAtackFix)
        {
            if (otsuMoveValue < 25 && resultNo == 2)
            {
                otsu3.transform.localPosition += new Vector3(5.52f, 3.92f, 0f);
                otsuMoveValue++;
            }
            else if (otsuMoveValue >= 25 && resultNo == 2)
            {
                otsuAtackFix = false;
                // Invoke finds the method by its name string, so renaming Out2 breaks this call
                // without a compile error.
                Invoke("Out2", 0.5f);
            }

            if (otsuMoveValue < 25 && resultNo == 3)
            {
                otsuAtackFix = false;
                StartCoroutine(ClearFlow());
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

    /// <summary>
    /// CLEAR holds the highest stage number reached and is only ever raised: with CLEAR at 12 it
    /// becomes 19, and with CLEAR at 25 it stays 25.
    /// </summary>
    void Clear()
    {
        uiManager.StageClear("cl,go/cl1");
        AudioManager.instance.SoundSE("CL_a");

        //Fをとる
        PlayerPrefs.SetInt("PICTURE28", 1);

        if (PlayerPrefs.GetInt("CLEAR", 0) < thisStageNo)
        {
            PlayerPrefs.SetInt("CLEAR", thisStageNo);
        }
    }

    /// <summary>
    /// Runs only for resultNo 3. It swaps objects in two timed steps and then sets bossAway, so
    /// FixedUpdate moves boss4 out and calls Clear.
    /// </summary>
    IEnumerator ClearFlow()
    {
        grass2.SetActive(false);
        otsu3.SetActive(false);
        otsu4.SetActive(true);
        AudioManager.instance.SoundSE("otoshi");

        yield return new WaitForSeconds(0.5f);

        boss43.SetActive(false);
        boss4.SetActive(true);
        AudioManager.instance.SoundSE("boss4");

        yield return new WaitForSeconds(1f);

        bossAway = true;
        AudioManager.instance.SoundSE("bossAway");
    }

    /// <summary>
    /// FixedUpdate starts this when the walk ends. Results 2 and 3 share the same swap to otsu3 and
    /// the climb, and they only split in the otsuAtackFix branch afterwards.
    /// </summary>
    IEnumerator Flow()
    {
        if(resultNo == 1)
        {
            yield return new WaitForSeconds(0.5f);

            uiManager.StageOut("cl,go/go1");
            AudioManager.instance.SoundSE("GO_a");

            //Fをとる
            PlayerPrefs.SetInt("PICTURE29", 1);
        }
        else if(resultNo == 2 || resultNo == 3)
        {
            yield return new WaitForSeconds(0.5f);

            otsu1.SetActive(false);
            otsu2.SetActive(true);
            AudioManager.instance.SoundSE("question");

            yield return new WaitForSeconds(0.5f);

            AudioManager.instance.SoundSE("ex");
            otsu2.SetActive(false);
            otsu3.SetActive(true);
            otsuAtack = true;
        }
    }

    void Out2()
    {
        uiManager.StageOut("cl,go/go1");
        AudioManager.instance.SoundSE("GO_a");
    }

    /// <summary>
    /// Ending 1. TapGrass_2 sets resultNo and starts otsu1's walk together, after two one-second
    /// waits, so Flow always sees 1 on this path.
    /// </summary>
    public void TapGrass1_U()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();

        grass1_U.transform.localPosition += new Vector3(-140f, 0f, 0f);
        AudioManager.instance.SoundSE("grass");

        boss2.SetActive(false);
        boss13.SetActive(true);

        StartCoroutine(TapGrass_2());
    }

    IEnumerator TapGrass_2()
    {
        yield return new WaitForSeconds(1f);

        buka7.SetActive(false);
        buka8.SetActive(true);
        AudioManager.instance.SoundSE("ex");

        yield return new WaitForSeconds(1f);

        buka8.SetActive(false);
        buka2.SetActive(true);

        boss13.SetActive(false);
        boss14.SetActive(true);
        otsu1.SetActive(true);
        otsuStop = true;
        resultNo = 1;
    }

    public void TapGrass1_L()
    {
        Destroy(grass1_L);
        uiManager.OpenDialog("Item/m90_grass1_pop");
        uiManager.NumberCheck(1);

        //Iをとる
        PlayerPrefs.SetInt("ITEM21", 1);
    }

    public void TapTrashBbox1()
    {
        trashbox1.SetActive(false);
        trashbox2.SetActive(true);
        scoop.SetActive(true);
        AudioManager.instance.SoundSE("trash");
    }

    public void TapScoop()
    {
        Destroy(scoop);
        uiManager.OpenDialog("Item/m40_scoop_pop");
        uiManager.NumberCheck(2);
        //Iをとる
        PlayerPrefs.SetInt("ITEM9", 1);
    }

    /// <summary>
    /// usedGrass decides the ending here: without it resultNo is 2 and the climb ends in a
    /// stage-out, with it resultNo is 3 and the climb ends in the clear path. otsu1 is placed at a
    /// fixed start before the walk begins.
    /// </summary>
    public void TapBench()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        AudioManager.instance.SoundSE("set");

        if (!usedGrass)
        {
            resultNo = 2;
        }
        else if(usedGrass)
        {
            resultNo = 3;
        }

        boss2.SetActive(false);
        boss43.SetActive(true);

        otsu1.SetActive(true);
        otsu1.transform.localPosition = new Vector3(-435, -163.2f, 0f);
        otsuStop = true;
    }

    /// <summary>
    /// An ending with no movement: boss45 shows, and the stage-out follows one second later through
    /// Invoke, which is bound to the name TapHole_2.
    /// </summary>
    public void TapHole()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();

        boss2.SetActive(false);
        boss45.SetActive(true);

        Invoke("TapHole_2", 1f);
        AudioManager.instance.SoundSE("otoshi");
    }

    void TapHole_2()
    {
        uiManager.StageOut("cl,go/go9");
        AudioManager.instance.SoundSE("GO_c");
    }

    /// <summary>
    /// Shows hole3, which GrassToHole later replaces with grass2.
    /// </summary>
    public void ScoopToCrack()
    {
        crack5.SetActive(false);
        hole3.SetActive(true);
        AudioManager.instance.SoundSE("dig");
    }

    /// <summary>
    /// Sets usedGrass, which TapBench reads to choose resultNo 3.
    /// </summary>
    public void GrassToHole()
    {
        hole3.SetActive(false);
        grass2.SetActive(true);
        usedGrass = true;
        AudioManager.instance.SoundSE("grass");
    }
}
