/*
 * Builds the stage select screen from the CLEAR preference and pages through it. Awake enables and
 * marks the 24 stage buttons, then viewNoCheck jumps the panel to a page chosen from clearStageNo.
 * An arrow tap only sets a flag. FixedUpdate then slides the panel one page over ten physics steps
 * while blockPanel blocks input, and afterwards updates viewNo, the arrows and the page label.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StageSelectManager : MonoBehaviour
{

    public GameObject rightBtn;
    public GameObject leftBtn;
    public GameObject stageBtnPanel;
    public Text pageNoText;
    public GameObject blockPanel;
    public GameObject loadPanel;
    public Image[] stageBtns;

    bool rightBtnTapped;  //左右ボタンタップされたか
    bool leftBtnTapped;
    float moveValue;  //移動距離
    int viewNo = 1;  //現在地
    int clearStageNo;  //クリアしたステージ
    int openOK;

    private void Awake()
    {
        clearStageNo = PlayerPrefs.GetInt ("CLEAR", 0);
        openOK = clearStageNo - 1;

        // stageBtns needs at least 24 entries. With CLEAR 3, buttons 0–3 respond, and the next
        // loop puts OK marks on buttons 0–2 only (i ≤ openOK).
        for(int i = 0; i <= 23; i++)  //ステージ現在地
        {
            bool touchOK;
            if(clearStageNo < i)
            {
                touchOK = false;
            }
            else
            {
                touchOK = true;
                stageBtns [i].color = new Color (255f, 255f, 255f, 255f);
            }
            stageBtns [i].GetComponent<EventTrigger> ().enabled = touchOK;
        }

        for(int i = 0; i <= 23; i++)  //クリアチェック
        {
            bool checkOK;
            if(openOK < i)
            {
                checkOK = false;
            }
            else
            {
                checkOK = true;
            }
            GameObject okMark = stageBtns [i].transform.Find ("OK").gameObject;
            okMark.SetActive (checkOK);
        }

        viewNoCheck();    //現在地表示
    }

    /// <summary>
    /// Pages are six clears wide. CLEAR 7 falls in 6–11, so viewNo is 2 and the panel sits at x
    /// 360. The four positions are 720 apart, which is exactly one slide.
    /// </summary>
    void viewNoCheck()    //現在地表示
    {
        if(clearStageNo < 6)
        {
            viewNo = 1;
            stageBtnPanel.transform.localPosition = new Vector3 (1080, 0, 0);
        }
        else if(6 <= clearStageNo && clearStageNo < 12)
        {
            viewNo = 2;
            stageBtnPanel.transform.localPosition = new Vector3 (360, 0, 0);
        }
        else if(12 <= clearStageNo && clearStageNo < 18)
        {
            viewNo = 3;
            stageBtnPanel.transform.localPosition = new Vector3 (-360, 0, 0);
        }
        else if(18 <= clearStageNo && clearStageNo <= 24)
        {
            viewNo = 4;
            stageBtnPanel.transform.localPosition = new Vector3 (-1080, 0, 0);
        }

        BtnManager();  //左右ボタン表示
        RefreshPageNo();
    }

    void FixedUpdate()
    {
        //右ボタンタップでステージパネルを720移動
        if(rightBtnTapped == true && moveValue < 10)
        {
            stageBtnPanel.transform.localPosition += new Vector3(-72, 0, 0);
            moveValue += 1;
            blockPanel.SetActive (true);  //タッチを受け付けなくするパネル表示
        }
        else if(rightBtnTapped == true && moveValue >= 10)
        {
            rightBtnTapped = false;
            moveValue = 0;
            viewNo += 1;
            BtnManager();  //左右ボタン表示
            RefreshPageNo();
        }

        //左ボタンタップでステージパネルを720移動
        if(leftBtnTapped == true && moveValue < 10)
        {
            stageBtnPanel.transform.localPosition += new Vector3(72, 0, 0);
            moveValue += 1;
            blockPanel.SetActive (true);  //タッチを受け付けなくするパネル表示
        }
        else if(leftBtnTapped == true && moveValue >= 10)
        {
            leftBtnTapped = false;
            moveValue = 0;
            viewNo -= 1;
            BtnManager();  //左右ボタン表示
            RefreshPageNo();
        }
    }

    /// <summary>
    /// Also runs from viewNoCheck and hides blockPanel again. Page 1 has no left arrow and page 4
    /// no right arrow, which keeps viewNo within 1–4.
    /// </summary>
    void BtnManager()
    {
        blockPanel.SetActive (false);  //透明パネルを消す

        if(viewNo == 1)
        {
            rightBtn.SetActive (true);
            leftBtn.SetActive (false);
        }
        else if(viewNo == 4)
        {
            rightBtn.SetActive (false);
            leftBtn.SetActive (true);
        }
        else
        {
            rightBtn.SetActive (true);
            leftBtn.SetActive (true);
        }
    }

    void RefreshPageNo()
    {
        pageNoText.text = viewNo + " / 4";
    }

    public void TapRightBtn()  //右ボタンをタップしたときの処理
    {
        rightBtnTapped = true;
    }

    public void TapLeftBtn()  //左ボタンをタップしたときの処理
    {
        leftBtnTapped = true;
    }

    /// <summary>
    /// stageNo comes from the button's event setup and must match a scene named Stage followed by
    /// that number.
    /// </summary>
    public void TapSelectNo(int stageNo)
    {
        loadPanel.SetActive (true);  //ロードパネル表示
        SceneManager.LoadScene ("Stage" + stageNo);  //タップしたステージにとぶ
    }

    public void TapOpeningBtn()
    {
        SceneManager.LoadScene ("Opening");
        AudioManager.instance.SoundSE ("s_OK");  //SE：OK
    }

}
