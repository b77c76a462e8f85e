/*
 * Runs stage 10's puzzle and its endings. Start must run before any tap, because it looks up
 * UIManager and the BlockPanel under Prefabs. Once BearToBoss has set usedBear (called when the
 * dragged bear item reaches boss2), TapEventPoint leads to the clear. Without the bear,
 * TapEventPoint leads to one failure and TapToilet4 to another. Each path sets a flag that
 * FixedUpdate turns into a step-counted slide, and the slide's end triggers its ending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Stage10Manager : MonoBehaviour
{

    GameObject prefabs;
    GameObject blockPanel;
    UIManager uiManager;

    public GameObject boss2;
    public GameObject boss13;
    public GameObject boss14;
    public GameObject boss15;
    public GameObject boss29;
    public GameObject otsu1;
    public GameObject otsu2;
    public GameObject police1;

    public GameObject boy1;
    public GameObject boy2;
    public GameObject mam1;
    public GameObject mam2;
    public GameObject toilet4;
    public GameObject bear1;
    public GameObject bear2;

    bool otsuAway;
    bool otsuStop;
    bool policeStop;
    bool usedBear;

    float otsuMoveValue;
    float policeMoveValue;

    int thisStageNo = 10;

    void Start()
    {
        prefabs = GameObject.Find ("Prefabs");
        uiManager = GameObject.Find ("UIManager").GetComponent<UIManager>();

        blockPanel = prefabs.transform.Find ("BlockPanel").gameObject;
    }

    /// <summary>
    /// Both otsu slides count in otsuMoveValue. otsuAway carries otsu1 150 × 10 = 1500 units right,
    /// while otsuStop stops at 70 × 10 = 700. police1 moves 42 × 15 = 630.
    /// </summary>
    void FixedUpdate()
    {
        if(otsuAway == true && otsuMoveValue < 150)  //奥校が撤退
        {
            otsu1.SetActive (true);
            otsu1.transform.localPosition += new Vector3 (10, 0, 0);
            otsuMoveValue++;
        }
        else if(otsuAway == true && otsuMoveValue >= 150)
        {
            otsuAway = false;
            Clear();
        }

        if(otsuStop == true && otsuMoveValue < 70)  //奥校がバレるはず
        {
            otsu1.SetActive (true);
            otsu1.transform.localPosition += new Vector3 (10, 0, 0);
            otsuMoveValue++;
        }
        else if(otsuStop == true && otsuMoveValue >= 70)
        {
            otsuStop = false;
            StartCoroutine(OutFlow());
        }

        if(policeStop == true && policeMoveValue < 42)  //警官が止まる
        {
            police1.SetActive (true);
            police1.transform.localPosition += new Vector3 (15, 0, 0);
            policeMoveValue++;
        }
        else if(policeStop == true && policeMoveValue >= 42)
        {
            policeStop = false;
            // Invoke finds OutFlow2 by its name string, so renaming that method would break this
            // call.
            Invoke ("OutFlow2", 0.5f);
        }
        
    }

    /// <summary>
    /// CLEAR only ever rises. With CLEAR at 12 it stays 12, and with CLEAR at 9 it becomes 10,
    /// which StageSelectManager uses to unlock buttons.
    /// </summary>
    void Clear()
    {
        uiManager.StageClear ("cl,go/cl5");
        AudioManager.instance.SoundSE ("CL_d");  //SE：ステージクリア

        PlayerPrefs.SetInt ("PICTURE14", 1);  //14枚目のイラストを解禁

        if (PlayerPrefs.GetInt ("CLEAR", 0) < thisStageNo)
        {
            PlayerPrefs.SetInt ("CLEAR", thisStageNo);
        }
    }

    IEnumerator OutFlow()
    {

        yield return new WaitForSeconds(0.5f);
        otsu1.SetActive (false);
        otsu2.SetActive (true);  //気づいた奥達
        AudioManager.instance.SoundSE("question");  //SE:？
        yield return new WaitForSeconds(0.5f);
        uiManager.StageOut ("cl,go/go1");  //脱出失敗
        AudioManager.instance.SoundSE ("GO_a");  //SE：GO
    }

    void OutFlow2()
    {
        uiManager.StageOut ("cl,go/go2");  //脱出成功
        AudioManager.instance.SoundSE ("GO_b");  //SE：GO

        // This failure ending still unlocks picture 13 in PictureLibraryManager's album.
        PlayerPrefs.SetInt ("PICTURE13", 1);  //13枚目のイラストを解禁
    }

    public void TapBear1()    //クマをタップ
    {
        // bear1 is destroyed, so this pickup happens once per scene load.
        Destroy (bear1);
        uiManager.OpenDialog ("Item/m45_bear1_pop");
        uiManager.NumberCheck (1);
        PlayerPrefs.SetInt ("ITEM10", 1);  //10番目のアイテムを取得
    }

    public void TapToilet4()
    {
        // After the bear has been given, the toilet tap does nothing, which closes the police
        // path.
        if(usedBear == false)
        {
            blockPanel.SetActive (true);
            uiManager.BtnsFalse();
            boss2.SetActive (false);
            boss13.SetActive (true);
            StartCoroutine(TapToilet4_2());
        }
    }

    IEnumerator TapToilet4_2()
    {
        yield return new WaitForSeconds (0.5f);
        toilet4.SetActive (false);
        AudioManager.instance.SoundSE ("doorOpen");  //ドアを開けるSE
        yield return new WaitForSeconds (0.5f);
        boss13.SetActive (false);
        boss14.SetActive (true);
        policeStop = true;
        AudioManager.instance.SoundSE ("policeStop");  //警官付近で鳴るSE３秒間
        AudioManager.instance.SoundSE ("ex");  //びっくりするSE
    }

    public void TapEventPoint()
    {
        blockPanel.SetActive (true);
        uiManager.BtnsFalse();

        if(usedBear == true)
        {
            boy1.SetActive (false);
            mam1.SetActive (false);
            boss29.SetActive (false);
            boy2.SetActive (true);
            mam2.SetActive (true);
            bear2.SetActive (true);
            otsuAway = true;
            AudioManager.instance.SoundSE ("camera");
        }
        else
        {
            boss2.SetActive (false);
            boss15.SetActive (true);
            otsuStop = true;
        }

        AudioManager.instance.SoundSE ("set");  //セットするSE
    }

    public void BearToBoss()
    {
        boss2.SetActive (false);
        boss29.SetActive (true);
        usedBear = true;
        AudioManager.instance.SoundSE ("clothe");  //ボスに渡すSE
    }

}
