/*
 * Runs stage 12, where tap handlers and drop callbacks from the Stage12_Item scripts collect a
 * dress, an apple and hair. FixedUpdate merges the three into a dress set, and TapEventPoint picks
 * the ending by whether that set was given to the boss. FixedUpdate also steps otsu1's two exits,
 * which share otsuMoveValue: otsuAway runs 150 ticks and calls Clear, and otsuStop runs 70 ticks
 * and starts OutFlow. TapOkama3 and its coroutine give a third ending through StageOut.
 */
using System.Collections; using System.Collections.Generic; using UnityEngine;

public class Stage12Manager : MonoBehaviour
{
    private GameObject prefabs;
    private GameObject blockPanel;
    private UIManager uiManager;

    private int thisStageNo = 12;

    public GameObject item2;
    public GameObject item3;
    public GameObject item4;
    /// <summary>
    /// These are cached in Start so ItemlistReset can call each part's TagCheck.
    /// </summary>
    private Stage12_Item2 stage12_Item2;
    private Stage12_Item3 stage12_Item3;
    private Stage12_Item4 stage12_Item4;
    public GameObject boss2;
    public GameObject boss13;
    public GameObject boss14;
    public GameObject boss15;
    public GameObject boss33;
    public GameObject boss34;
    public GameObject otsu1;
    public GameObject otsu2;
    public GameObject okama3;
    public GameObject okama4;
    public GameObject okama5;
    public GameObject okama6;
    public GameObject shelf1;
    public GameObject apple;
    public GameObject dress;
    public GameObject rod1;
    public GameObject rod2;
    private bool getDress;
    private bool getApple;
    private bool getHair;
    private bool usedDressSet;
    private bool otsuAway;
    private bool otsuStop;

    private float otsuMoveValue;

    private void Start()
    {
        prefabs = GameObject.Find("Prefabs");
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        blockPanel = prefabs.transform.Find("BlockPanel").gameObject;
        // item2, item3 and item4 must already carry their scripts when Start runs, since the
        // components are fetched only once.
        stage12_Item2 = item2.GetComponent<Stage12_Item2>();
        stage12_Item3 = item3.GetComponent<Stage12_Item3>();
        stage12_Item4 = item4.GetComponent<Stage12_Item4>();
    }

    private void FixedUpdate() 
    {
        // This is checked every tick. ItemlistReset clears the three flags only once item2, item3
        // and item4 are all active, so until then the check keeps repeating.
        if(getDress == true && getApple == true && getHair == true)
        {
            ItemlistReset();
        }

        // 150 ticks of 10 units carry otsu1 1500 units right before Clear.
        if (otsuAway == true && otsuMoveValue < 150)
        {
            otsu1.SetActive(true);
            otsu1.transform.localPosition += new Vector3(10, 0, 0);
            otsuMoveValue++;
        }
        else if (otsuAway == true && otsuMoveValue >= 150)
        {
            otsuAway = false;
            Clear();
        }

        // Runs 70 ticks and then starts OutFlow. It counts with the same otsuMoveValue as
        // otsuAway, which is not reset.
        if (otsuStop == true && otsuMoveValue < 70)
        {
            otsu1.SetActive(true);
            otsu1.transform.localPosition += new Vector3(10, 0, 0);
            otsuMoveValue++;
        }
        else if (otsuStop == true && otsuMoveValue >= 70)
        {
            otsuStop = false;
            StartCoroutine(OutFlow());
        }
    }

    private void Clear()
    {
        uiManager.StageClear("cl,go/cl7");
        AudioManager.instance.SoundSE("CL_d");
        PlayerPrefs.SetInt("PICTURE17", 1);
        PlayerPrefs.SetInt("PICTURE18", 1);

        // CLEAR is only ever raised, so a stored 10 becomes 12 while a stored 15 stays 15.
        if (PlayerPrefs.GetInt("CLEAR", 0) < thisStageNo)
        {
            PlayerPrefs.SetInt("CLEAR", thisStageNo);
        }
    }

    private IEnumerator OutFlow()
    {
        yield return new WaitForSeconds(0.5f);

        otsu1.SetActive(false);
        otsu2.SetActive(true);
        AudioManager.instance.SoundSE("question");
        yield return new WaitForSeconds(1.0f);

        uiManager.StageOut("cl,go/go1");
        AudioManager.instance.SoundSE("GO_a");
    }

    /// <summary>
    /// TapShelf1 hides shelf1 and TapShelf2 shows it again, toggling what lies behind it.
    /// </summary>
    public void TapShelf1()
    {
        shelf1.SetActive(false);
        AudioManager.instance.SoundSE("open");
    }

    public void TapShelf2()
    {
        shelf1.SetActive(true);
        AudioManager.instance.SoundSE("open");
    }

    public void TapOkama3()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        boss2.SetActive(false);
        boss13.SetActive(true);
        AudioManager.instance.SoundSE("set");
        StartCoroutine(TapOkama3_2());
    }

    /// <summary>
    /// The sequence lasts about 3 s: okama3 becomes okama4 at 0.5 s and okama5 at 1.5 s, boss13 is
    /// swapped for boss14 at 2 s, and StageOut runs at 3 s.
    /// </summary>
    private IEnumerator TapOkama3_2()
    {
        yield return new WaitForSeconds(0.5f);

        okama3.SetActive(false);
        okama4.SetActive(true);
        yield return new WaitForSeconds(1.0f);

        okama4.SetActive(false);
        okama5.SetActive(true);
        AudioManager.instance.SoundSE("clothe");
        yield return new WaitForSeconds(0.5f);

        boss13.SetActive(false);
        boss14.SetActive(true);
        AudioManager.instance.SoundSE("ex");
        yield return new WaitForSeconds(1.0f);

        uiManager.StageOut("cl,go/go7");
        AudioManager.instance.SoundSE("CL_d");
    }

    public void TapRod1()
    {
        Destroy(rod1);
        uiManager.OpenDialog("Item/m52_rod1_pop");
        // No flag is set for the rod here, because its use arrives through RodToOkama. The
        // NumberCheck arguments in this class are 1 rod, 2 hair, 3 apple, 4 dress and 5 dress set.
        uiManager.NumberCheck(1);
        PlayerPrefs.SetInt("ITEM13", 1);
    }

    public void TapApple()
    {
        Destroy(apple);
        uiManager.OpenDialog("Item/m57_apple_pop");
        uiManager.NumberCheck(3);
        getApple = true;
        PlayerPrefs.SetInt("ITEM14", 1);
    }

    public void TapDress()
    {
        Destroy(dress);
        uiManager.OpenDialog("Item/m51_dress_pop");
        uiManager.NumberCheck(4);
        getDress = true;
    }

    public void TapEventPoint()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        AudioManager.instance.SoundSE("set");

        // usedDressSet is set only by DressSetToBoss. With it, boss34 shows and otsuAway leads to
        // Clear; without it, boss15 shows and otsuStop leads to OutFlow.
        if(usedDressSet == true)
        {
            boss33.SetActive(false);
            boss34.SetActive(true);
            otsuAway = true;
        }
        else
        {
            boss2.SetActive(false);
            boss15.SetActive(true);
            otsuStop = true;
        }
    }

    private void ItemlistReset()
    {
        // Each part's TagCheck reports its list space to ItemlistManager and destroys the part.
        // Clearing the three flags afterwards keeps FixedUpdate from running this again.
        if(item2.activeSelf == true && item3.activeSelf == true && item4.activeSelf == true)
        {
            stage12_Item2.TagCheck();
            stage12_Item3.TagCheck();
            stage12_Item4.TagCheck();
            getDress = false;
            getApple = false;
            getHair = false;
            GetDressSet();
        }
    }

    private void GetDressSet()
    {
        uiManager.OpenDialog("Item/m130_dressSet_pop");
        uiManager.NumberCheck(5);
        PlayerPrefs.SetInt("ITEM12", 1);
    }

    /// <summary>
    /// Stage12_Item1 calls this when dropped on an okama collider. blockPanel stays up for the 1 s
    /// until RodToOkama_2 lowers it.
    /// </summary>
    public void RodToOkama()
    {
        blockPanel.SetActive(true);
        boss2.SetActive(false);
        rod2.SetActive(true);
        AudioManager.instance.SoundSE("rod");
        boss13.SetActive(true);
        boss13.transform.localPosition = new Vector3(300, -195, 0);
        Invoke("RodToOkama_2", 1.0f);
    }

    /// <summary>
    /// Restores boss2, grants the hair through getHair and swaps okama3 for okama6.
    /// </summary>
    private void RodToOkama_2()
    {
        rod2.SetActive(false);
        boss13.SetActive(false);
        boss2.SetActive(true);
        uiManager.OpenDialog("Item/m54_hair_pop");
        uiManager.NumberCheck(2);
        getHair = true;
        okama3.SetActive(false);
        okama6.SetActive(true);
        blockPanel.SetActive(false);
    }

    /// <summary>
    /// Stage12_Item5 calls this on a drop onto boss2, and usedDressSet then decides which branch
    /// TapEventPoint takes.
    /// </summary>
    public void DressSetToBoss()
    {
        boss2.SetActive(false);
        boss33.SetActive(true);
        usedDressSet = true;
        AudioManager.instance.SoundSE("clothe");
    }
}
