/*
 * Plays the scripted opening scene and then sends the player on. FixedUpdate drives three
 * step-counted slides, each switched on by a flag. Awake sets otsuWalk; when its 100 steps end it
 * starts Anime1, which chains into Anime2, which turns on otsuRun and bossAway. When bossAway
 * ends, the return button appears, unless Awake already showed it because the FirstOpen preference
 * is 1. TapReturnBtn picks the next scene from that same preference and then sets it to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class OpeningManager : MonoBehaviour
{

    public GameObject boss54;
    public GameObject boss55;
    public GameObject boss56;
    public GameObject boss57;

    public GameObject otsu9;
    public GameObject otsu10;
    public GameObject otsu11;
    public GameObject otsu12;

    public GameObject bag;
    public GameObject imagine1;
    public GameObject imagine2;
    public GameObject imagine3;

    public GameObject question;
    public GameObject sweat1;
    public GameObject sweat2;

    public GameObject returnBtn;

    int opend;
    bool otsuWalk;
    bool otsuRun;
    bool bossAway;

    float otsuWalkValue;
    float otsuRunValue;
    float bossAwayValue;

    void Awake()
    {
        // A missing key reads as 0, so a first-time player gets no return button until the whole
        // cutscene has played.
        opend = PlayerPrefs.GetInt("FirstOpen");
        if (opend == 1)
        {
            returnBtn.SetActive (true);
        }
        else
        {
            returnBtn.SetActive (false);
        }

        //移動スイッチ
        otsuWalk = true;
    }

    /// <summary>
    /// Each active slide moves its object a fixed amount per physics step and counts steps.
    /// Clearing the flag at the limit makes the end branch run once. Totals: otsu9 moves 100 × -5 =
    /// -500 units in x; otsu12 and boss57 each move 50 × -20 = -1000.
    /// </summary>
    void FixedUpdate()
    {
        //おついンの移動
        if (otsuWalk == true && otsuWalkValue < 100)
        {
            otsu9.transform.localPosition += new Vector3 (-5, 0, 0);
            otsuWalkValue++;
        }
        else if (otsuWalk == true && otsuWalkValue >= 100)
        {
            // The flag drops before the coroutine starts, so Anime1 is started only once.
            otsuWalk = false;
            StartCoroutine (Anime1());    //Anime1再生
        }

        //おついんの移動2
        if (otsuRun == true && otsuRunValue < 50)
        {
            otsu12.transform.localPosition += new Vector3 (-20, 0, 0);
            otsuRunValue++;
        }        
        else if (otsuRun == true && otsuRunValue >= 50)
        {
            otsuRun = false;
        }

        //ボスの移動2
        if (bossAway == true && bossAwayValue < 50)
        {
            boss57.transform.localPosition += new Vector3 (-20, 0, 0);
            bossAwayValue++;
        }        
        else if (bossAway == true && bossAwayValue >= 50)
        {
            bossAway = false;

            //戻るボタン表示してヨシ！
            if(returnBtn.activeSelf == false)
            {
                returnBtn.SetActive (true);
                AudioManager.instance.SoundSE ("s_OK");
            }
        }
    }

    /// <summary>
    /// First half of the cutscene, about 4.8 s. It swaps otsu9 for otsu10 and shows question and
    /// the three imagine objects half a second apart. It then alternates the sweat objects three
    /// times (i = 0, 1, 2 at 0.6 s each) and hands over to Anime2 with question still visible.
    /// </summary>
    IEnumerator Anime1()  //アニメーション再生の鍵
    {
        yield return new WaitForSeconds(0.5f);

        //奥校に到着
        otsu9.SetActive(false);
        otsu10.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        question.SetActive(true);
        AudioManager.instance.SoundSE ("question");
        yield return new WaitForSeconds(0.5f);
        imagine1.SetActive(true);
        AudioManager.instance.SoundSE ("imagine");
        yield return new WaitForSeconds(0.5f);
        imagine2.SetActive(true);
        AudioManager.instance.SoundSE ("imagine");
        yield return new WaitForSeconds(0.5f);
        imagine3.SetActive(true);
        AudioManager.instance.SoundSE ("imagine");
        AudioManager.instance.SoundSE ("typing");

        //あせる
        for (int i = 0; i <= 2; i++)
        {
            sweat1.SetActive(true);
            sweat2.SetActive(false);
            yield return new WaitForSeconds(0.3f);
            sweat1.SetActive(false);
            sweat2.SetActive(true);
            yield return new WaitForSeconds(0.3f);            
        }
        sweat2.SetActive(false);

        //想像終了
        imagine1.SetActive(false);
        imagine2.SetActive(false);
        imagine3.SetActive(false);

        StartCoroutine (Anime2());

    }

    /// <summary>
    /// Second half, about 5.5 s. It hides question and steps the boss and otsu objects through
    /// their frames. Its last steps set the flags that start the otsuRun and bossAway slides in
    /// FixedUpdate.
    /// </summary>
    IEnumerator Anime2()
    {
        yield return new WaitForSeconds(1.5f);
        //想像再開
        question.SetActive(false);

        boss54.SetActive(false);
        boss55.SetActive(true);
        AudioManager.instance.SoundSE ("imagine");
        yield return new WaitForSeconds(1.0f);

        //燃える
        otsu10.SetActive(false);
        otsu11.SetActive(true);
        bag.SetActive(true);
        AudioManager.instance.SoundSE ("fire");
        yield return new WaitForSeconds(0.5f);

        //ボス登場
        boss55.SetActive(false);
        boss56.SetActive(true);
        AudioManager.instance.SoundSE ("bossAwake");
        yield return new WaitForSeconds(1.5f);

        //ボス退散
        boss56.SetActive(false);
        boss57.SetActive(true);

        otsu11.SetActive(false);
        otsu12.SetActive(true);
        AudioManager.instance.SoundSE ("drop");


        yield return new WaitForSeconds(1.0f);

        //ボス背景消去
        bossAway = true;

        //追いかけ開始
        otsuRun = true;

        AudioManager.instance.SoundSE ("opEnd");
    }

    public void TapReturnBtn()
    {
        // FirstOpen is still 0 only before this method has ever run, so only a first viewing leads
        // straight to Stage1.
        if(opend == 0)
        {
            SceneManager.LoadScene ("Stage1");
        }
        else
        {
            SceneManager.LoadScene ("StageSelect");
        }

        AudioManager.instance.SoundSE ("s_OK");  //SE：OK
        // From now on TitleManager sends this player to StageSelect instead of Opening.
        PlayerPrefs.SetInt ("FirstOpen", 1);  //ゲーム開始
    }
}
