/*
 * Runs stage 17. Dropping the sign on the hole re-shows the sign and activates eventPoint, and
 * dressing the boss sets usedUniform and swaps boss2 for boss46. TapEventPoint acts only once
 * usedUniform is set: it starts otsu1's 150-step walk in FixedUpdate, then boss4 slides off over
 * 50 steps and Clear records the stage. Tapping the hole instead ends the stage through HoleDrop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Stage17Manager : MonoBehaviour {

    GameObject prefabs, blockPanel;
    UIManager uiManager;
    const int thisStageNo = 17;
    public GameObject boss2, boss4, boss45, boss46, boss47;
    public GameObject otsu1, doll1, doll2;
    public GameObject hole3, sign;
    public GameObject eventPoint;

    bool otsuAway = false;
    bool bossAway = false;
    bool usedUniform = false;
    float otsuMoveValue = 0;
    float bossMoveValue = 0;

    // Use this for initialization
    void Start () {
        prefabs = GameObject.Find("Prefabs");
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        blockPanel = prefabs.transform.Find("BlockPanel").gameObject;
    }

    /// <summary>
    /// Each physics step moves otsu1 10 units right (1500 in all) or boss4 13 units left (650 in
    /// all). Change is invoked one second after boss4 appears, which starts its exit.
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
            boss47.SetActive(false);
            boss4.SetActive(true);
            AudioManager.instance.SoundSE("boss4");
            Invoke("Change", 1f);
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

    void Change()
    {
        bossAway = true;
        AudioManager.instance.SoundSE("bossAway");
    }

    void Clear()
    {
        uiManager.StageClear("cl,go/cl1");
        AudioManager.instance.SoundSE("CL_a");
        // CLEAR only rises: a stored 10 becomes 17, and a stored 18 stays 18.
        if (PlayerPrefs.GetInt("CLEAR", 0) < thisStageNo)
        {
            PlayerPrefs.SetInt("CLEAR", thisStageNo);
        }
    }

    public void TapHole()
    {
        // Hides whichever boss sprite is showing, boss2 before the uniform is used and boss46
        // after, before HoleDrop shows boss45.
        if(!usedUniform)
        {
            boss2.SetActive(false);
        }else if(usedUniform)
        {
            boss46.SetActive(false);
        }
        

        StartCoroutine(HoleDrop());
    }

    IEnumerator HoleDrop()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        boss45.SetActive(true);
        AudioManager.instance.SoundSE("otoshi");
        yield return new WaitForSeconds(1f);
        uiManager.StageOut("cl,go/go9");
        AudioManager.instance.SoundSE("GO_c");
    }

    public void TapSign()
    {
        sign.SetActive(false);
        uiManager.OpenDialog("Item/m78_sign_pop");
        uiManager.NumberCheck(1);
        PlayerPrefs.SetInt("ITEM18", 1);
    }

    public void TapDoll1()
    {
        uiManager.OpenDialog("Item/m81_uniform2_pop");
        uiManager.NumberCheck(2);
        doll1.SetActive(false);
        doll2.SetActive(true);
        PlayerPrefs.SetInt("ITEM19", 1);
    }

    /// <summary>
    /// Without the uniform the tap is ignored. With it, the tap starts the walk that leads to
    /// Clear.
    /// </summary>
    public void TapEventPoint()
    {
        if(usedUniform)
        {
            blockPanel.SetActive(true);
            uiManager.BtnsFalse();
            boss46.SetActive(false);
            boss47.SetActive(true);
            otsuAway = true;
            otsu1.SetActive(true);
            AudioManager.instance.SoundSE("set");
        }
    }

    /// <summary>
    /// Stage17_Item1 calls this after the dragged sign lands in the hole. The sign is shown again
    /// at (-395,45), and eventPoint is activated so TapEventPoint can be reached.
    /// </summary>
    public void SignToHole()
    {
        sign.SetActive(true);
        sign.transform.localPosition = new Vector3(-395, 45, 0);
        eventPoint.SetActive(true);
        AudioManager.instance.SoundSE("set");
    }

    public void UniformToBoss()
    {
        boss2.SetActive(false);
        boss46.SetActive(true);
        usedUniform = true;
        AudioManager.instance.SoundSE("clothe");
    }

}
