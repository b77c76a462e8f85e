/*
 * Runs stage 1 as a fixed chain started by the bucket tap. TapBucket1 blocks input and swaps boss2
 * for boss3, and one second later TapBucket1_2 places bucket3 and starts the otsu1 slide. The end
 * of that slide starts ClearFlow. After 1.5 s ClearFlow starts the boss4 slide, and that slide's
 * end calls Clear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Stage1Manager : MonoBehaviour
{

    GameObject prefabs;
    GameObject blockPanel;
    UIManager uiManager;

    public GameObject boss2;
    public GameObject boss3;
    public GameObject boss4;
    public GameObject bucket1;
    public GameObject bucket3;
    public GameObject otsu1;

    bool otsuAway;
    bool ditchStart;

    float otsuMoveValue;
    float bossMoveValue;

    int thisStageNo = 1;

    void Start()
    {
        prefabs = GameObject.Find ("Prefabs");
        uiManager = GameObject.Find ("UIManager").GetComponent<UIManager>();

        blockPanel = prefabs.transform.Find ("BlockPanel").gameObject;
    }

    /// <summary>
    /// One step per physics update: otsu1 travels 150 × 10 = 1500 units right, and boss4 travels 50
    /// × -13 = -650.
    /// </summary>
    void FixedUpdate()
    {
        if(otsuAway == true && otsuMoveValue < 150)  //奥校が撤退
        {
            otsu1.SetActive (true);
            otsu1.transform.localPosition += new Vector3(10, 0, 0);
            otsuMoveValue++;
        }
        else if(otsuAway == true && otsuMoveValue >= 150)
        {
            // Clearing the flag in the same step starts ClearFlow only once.
            StartCoroutine(ClearFlow());
            otsuAway = false;
        }


        if(ditchStart == true && bossMoveValue < 50)  //ボスが撤退
        {
            boss4.transform.localPosition += new Vector3(-13, 0, 0);
            bossMoveValue++;
        }
        else if(ditchStart == true && bossMoveValue >= 50)
        {
            ditchStart = false;
            Clear();
        }
    }

    void Clear()
    {
        uiManager.StageClear ("cl,go/cl1");
        AudioManager.instance.SoundSE ("CL_a");  //SE：ステージクリア

        PlayerPrefs.SetInt ("PICTURE1", 1);  //1枚目のイラストを解禁

        // Progress only rises, so replaying stage 1 never lowers a later stage's CLEAR.
        if (PlayerPrefs.GetInt ("CLEAR", 0) < thisStageNo)
        {
            PlayerPrefs.SetInt ("CLEAR", thisStageNo);
        }
    }

    IEnumerator ClearFlow()
    {
        bucket3.SetActive (false);
        boss4.SetActive (true);
        AudioManager.instance.SoundSE ("boss4");  //SE：ガチャン
        yield return new WaitForSeconds(1.5f);
        ditchStart = true;
        AudioManager.instance.SoundSE ("bossAway");  //SE：低い攻撃音　1.5秒間で　ボス撤退
    }

    public void TapBucket1()    //バケツ1タップの処理
    {
        blockPanel.SetActive (true);
        uiManager.BtnsFalse();

        bucket1.SetActive(false);
        boss2.SetActive(false);
        boss3.SetActive(true);

        AudioManager.instance.SoundSE ("set");  //セット音

        // Invoke finds the method by its name string, so TapBucket1_2 must keep that name.
        Invoke ("TapBucket1_2", 1.0f);
    }

    void TapBucket1_2()
    {
        boss3.SetActive(false);
        bucket3.SetActive(true);  //セットしたバケツ
        AudioManager.instance.SoundSE ("set");  //セット音

        otsuAway = true;
    }

}
