/*
 * Runs stage 3's puzzle. Tapping the trash box reveals a book, which can be collected and then
 * dragged onto man1, setting usedBook. Tapping the ball then branches on usedBook. If it is set,
 * the goal changes, boss11 bobs three times while the mobs cheer, otsu1 crosses the screen, and
 * boss4 appears, walks off and triggers Clear. If it is not set, man1 reacts, otsu1 walks partway,
 * and OutFlow shows the game-over screen. All movement happens in FixedUpdate as fixed per-step
 * moves, gated by flags that Invoke calls and coroutines set on a timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Stage3Manager : MonoBehaviour
{
    //ステージ番号
    int thisStageNo = 3;

    //UI
    GameObject prefabs;
    //UI
    GameObject blockPanel;
    UIManager uiManager;


    //オブジェクト
    public GameObject boss2;
    public GameObject boss4;
    public GameObject boss7;
    public GameObject boss8;
    public GameObject boss9;
    public GameObject boss10;
    public GameObject boss11;

    public GameObject otsu1;
    public GameObject otsu2;

    public GameObject man1;
    public GameObject man2;
    public GameObject man3;

    public GameObject mobA1;
    public GameObject mobA2;
    public GameObject mobA3;
    public GameObject mobA4;

    public GameObject ball;

    public GameObject goal1;
    public GameObject goal2;

    public GameObject book;
    public GameObject trashbox1;
    public GameObject trashbox2;

    //フラグ
    bool usedBook;

    //動き
    bool upBoss;
    bool downBoss;
    bool otsuAway;
    bool otsuStop;
    bool bossAway;
    /// <summary>
    /// Shared by the otsuAway walk (150 steps) and the otsuStop walk (70 steps); these two walks
    /// start from opposite branches of TapBall_2.
    /// </summary>
    float otsuMoveValue = 0;
    /// <summary>
    /// Counts boss4's walk-off: 50 steps of -13 move it 650 units to the left.
    /// </summary>
    float bossMoveValue = 0;

    void Start()
    {
        prefabs = GameObject.Find("Prefabs");
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        //UI
        blockPanel = prefabs.transform.Find("BlockPanel").gameObject;
    }

    void FixedUpdate()
    {
        //おつさん行く処理
        if (otsuAway == true && otsuMoveValue < 150)
        {
            otsu1.SetActive(true);
            // 150 steps of 10 units carry otsu1 1500 local units to the right.
            otsu1.transform.localPosition += new Vector3(10, 0, 0);
            otsuMoveValue++;
        }
        else if (otsuAway == true && otsuMoveValue >= 150)
        {
            otsuAway = false;
        }

        //おつさん行って戻ってくる処理
        if (otsuStop == true && otsuMoveValue < 70)
        {
            otsu1.SetActive(true);
            // 70 steps of 10 units move otsu1 700 units before it stops.
            otsu1.transform.localPosition += new Vector3(10, 0, 0);
            otsuMoveValue++;
        }
        else if (otsuStop == true && otsuMoveValue >= 70)
        {
            // Clearing the flag first means OutFlow is started only once.
            otsuStop = false;
            StartCoroutine(OutFlow());
        }

        //ボス4帰る処理
        if (bossAway == true && bossMoveValue < 50)
        {
            boss4.transform.localPosition += new Vector3(-13, 0, 0);
            bossMoveValue++;
        }
        else if (bossAway == true && bossMoveValue >= 50)
        {
            bossAway = false;
            Clear();
        }

        //ボスの動き
        if (upBoss == true)
        {
            boss11.transform.localPosition += new Vector3(0, 18, 0);
        }
        if (downBoss == true)
        {
            boss11.transform.localPosition += new Vector3(0, -18, 0);
        }
    }

    //ボス上下の動き
    IEnumerator BossUpDownChangeSwitch()
    {
        // Three up-and-down cycles, for i equal to 0, 1 and 2.
        for (int i = 0; i <= 2; i++)
        {
            upBoss = true;
            yield return new WaitForSeconds(0.7f);
            upBoss = false;
            yield return new WaitForSeconds(0.2f);
            downBoss = true;
            if (i == 0)
            {
                // Otsu1 starts crossing during the first descent only.
                otsuAway = true;
            }
            yield return new WaitForSeconds(0.7f);
            downBoss = false;
            if (i == 0)
            {
                bossMoveValue = 0;
            }
            yield return new WaitForSeconds(0.5f);
        }
        // After the last cycle, boss11 is replaced by boss4, which waits one second and then walks
        // off.
        boss11.SetActive(false);
        boss4.SetActive(true);
        AudioManager.instance.SoundSE("boss4");
        yield return new WaitForSeconds(1f);
        bossAway = true;
        AudioManager.instance.SoundSE("bossAway");
    }
    //モブ入れ替え処理
    IEnumerator MobsChangeSwitch()
    {
        // Three cheers, with a 0.9-second pause after the first two only, for a total of 3 × 1.2 +
        // 2 × 0.9 = 5.4 seconds.
        for (int i = 0; i <= 2; i++)
        {
            AudioManager.instance.SoundSE("joy");
            MobsChange(1);
            yield return new WaitForSeconds(1.2f);
            MobsChange(0);
            if (i <= 1)
            {
                yield return new WaitForSeconds(0.9f);
            }
        }
    }
    /// <summary>
    /// Case 1 shows mobA2 and mobA4, and case 0 shows mobA1 and mobA3; any other number changes
    /// nothing.
    /// </summary>
    void MobsChange(int number)
    {
        switch (number)
        {
            case 0:
                mobA1.SetActive(true);
                mobA3.SetActive(true);
                mobA2.SetActive(false);
                mobA4.SetActive(false);
                break;
            case 1:
                mobA2.SetActive(true);
                mobA4.SetActive(true);
                mobA1.SetActive(false);
                mobA3.SetActive(false);
                break;
        }
    }
    /// <summary>
    /// Shows otsu1's puzzled pose, then boss10, then the game-over screen go1, with waits of 0.5,
    /// 0.5 and 1 second.
    /// </summary>
    IEnumerator OutFlow()
    {
        yield return new WaitForSeconds(0.5f);
        otsu1.SetActive(false);
        otsu2.SetActive(true);
        AudioManager.instance.SoundSE("question");
        yield return new WaitForSeconds(0.5f);
        boss9.SetActive(false);
        boss10.SetActive(true);
        yield return new WaitForSeconds(1f);
        uiManager.StageOut("cl,go/go1");
        AudioManager.instance.SoundSE("GO_a");
    }

    //ステージクリア
    void Clear()
    { 
            // Every clear unlocks PICTURE3. CLEAR is only raised, never lowered: a saved 2 becomes
            // 3 and sets the new-picture and new-item flags, while a saved 5 stays 5.
            uiManager.StageClear("cl,go/cl1");
            AudioManager.instance.SoundSE("CL_a");
            PlayerPrefs.SetInt("PICTURE3", 1);
            if (PlayerPrefs.GetInt("CLEAR", 0) < thisStageNo)
            {
                PlayerPrefs.SetInt("CLEAR", thisStageNo);
                PlayerPrefs.SetInt("PIC_NEW", 1);
                PlayerPrefs.SetInt("ITEM_NEW", 1);
            }        
    }

    public void TapBall()
    {
        // Blocks further taps and hides the buttons while the ball sequence plays.
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        boss2.SetActive(false);
        boss7.SetActive(true);
        // The kick resolves one second later.
        Invoke("TapBall_2", 1.0f);
    }

    void TapBall_2()
    {
        boss7.SetActive(false);
        boss8.SetActive(true);
        ball.SetActive(false);
        if (usedBook == true)
        {
            goal1.SetActive(false);
            goal2.SetActive(true);
            // With the book used, the goal resets after one second and the boss and mob sequences
            // begin.
            Invoke("GoalSetAgain", 1.0f);
            AudioManager.instance.SoundSE("clothe");
        }
        else
        {
            man1.SetActive(false);
            man2.SetActive(true);
            // Without the book, man1 reacts and the otsu1 walk begins 1.5 seconds later.
            Invoke("TapBall_3", 1.5f);
            AudioManager.instance.SoundSE("soccer");
        }
    }

    void GoalSetAgain()
    {
        goal2.SetActive(false);
        goal1.SetActive(true);
        boss8.SetActive(false);
        boss11.SetActive(true);
        StartCoroutine(BossUpDownChangeSwitch());
        StartCoroutine(MobsChangeSwitch());
    }

    void TapBall_3()
    {
        man2.SetActive(false);
        man1.SetActive(true);
        boss8.SetActive(false);
        boss9.SetActive(true);
        // Starts the 70-step walk that ends in OutFlow.
        otsuStop = true;
    }

    public void TapTrashbox1()
    {
        trashbox1.SetActive(false);
        trashbox2.SetActive(true);
        // Opening the trash box reveals the book so it can be tapped.
        book.SetActive(true);
        AudioManager.instance.SoundSE("trash");
    }

    public void TapBook()
    {
        // Removes the book from the scene, shows its pop-up, and stores ITEM3 as obtained.
        Destroy(book);
        uiManager.OpenDialog("Item/m12_book_pop");
        uiManager.NumberCheck(1);
        PlayerPrefs.SetInt("ITEM3", 1);
    }

    //本をman1へ
    public void BookToMan1()
    {
        // Called from Stage3_Item1 on a successful drop; it swaps man1 for man3 and sets the clear
        // branch.
        man1.SetActive(false);
        man3.SetActive(true);
        usedBook = true;
        AudioManager.instance.SoundSE("set");
    }
}
