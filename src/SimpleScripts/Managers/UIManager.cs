/*
 * Runs a stage screen. The scene has two views, and the arrow buttons slide the background between
 * them over ten fixed-update steps while a blocking panel covers input. It shows item dialogs,
 * remembers the item number until OK is tapped, and then hands that number to ItemlistManager.
 * Clear and fail panels get their buttons after a short delay. Leaving for stage select counts
 * taps in a static counter and shows an interstitial ad on the fourth. On load, a loading panel
 * and start sound cover the first second, except in Stage24.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{
    //要素
    private GameObject background;      //背景のゲームオブジェクト
    public GameObject dialogPanel;      //アイテムボブジェクトのダイアログ
    public GameObject clearPanel;       //クリア結果用パネル
    public GameObject outPanel;         //クリア失敗用パネル
    public GameObject retryBtn2;        //「もう一度」結果用
    public GameObject retryBtn3;        //「もう一度」結果用
    public GameObject otherStageBtn2;   //「別の写真をみる」結果用
    public GameObject hintBtn_inResult; //「ヒントをみる」結果用
    public GameObject safeAreaPanel;    //非推奨：iPhoneXなどの機種毎のセーフエリアを演出
    public Image clearImage;            //クリア結果画像
    public Image outImage;              //クリア失敗画像

    //スクリプト類
    [SerializeField]
    private ItemlistManager itemlistManager;
    [SerializeField]
    private StageNoManager stageNoManager;

    //ボタン類
    public GameObject rightBtn;         //右進みボタン
    public GameObject leftBtn;          //左戻るボタン
    public GameObject blockPanel;       //ボタン縛りのパネル
    public GameObject menuPanel;        //メニュー表示ボタン
    public GameObject hintPanel;        //ヒント画面

    //ロード
    public GameObject sceneLoadPanel;

    //スライドのフラグ
    private bool RightBtnTapped;        //右ボタンが押されたら
    /// <summary>
    /// Set by the arrow taps and cleared by FixedUpdate once the slide finishes.
    /// </summary>
    private bool LeftBtnTapped;         //左ボタンが押されたら

    //背景移動値
    private float moveValue;            //移動値（背景10回移動して終了）
    /// <summary>
    /// These constants serve as case labels in BtnManager: view1 shows only the right arrow, and
    /// view2 shows only the left arrow.
    /// </summary>
    private const int view1 = 1;        //画面1
    private const int view2 = 2;        //画面2

    //アイテムパネルの画像を挿入する変数
    public Image itemImage;
    private int itemNo;

    //広告表示用カウント
    public static int adCount = 0;

    //シーン取得用
    private string stageName;

    void Awake()
    {
        stageName = SceneManager.GetActiveScene().name;

        //SE
        if(stageName != "Stage24")
        {
            sceneLoadPanel.SetActive(true);
            // Depends on AudioManager.instance already being set when this Awake runs.
            AudioManager.instance.SoundSE("s_stageStart");
        }
    }

    void Start()
    {
        //背景を取得
        background = GameObject.Find("Background");

        //iPhoneXセーフエリア確認用パネル
        safeAreaPanel.SetActive(true);

        //ボタンの初期化
        BtnManager(view1);

        //ロード画面を閉じる
        Invoke("LoadFinish", 1f);
    }

    void LoadFinish()
    {
        // Runs one second after Start in every stage, including Stage24, where Awake did not open
        // the panel.
        sceneLoadPanel.SetActive(false);
    }

    //ボタンの挙動
    void FixedUpdate()
    {
        //右へ移動
        if(RightBtnTapped == true && moveValue < 10)
        {
            // Ten steps of 72 move the background 720 units in total, one full view. A right tap
            // moves the background to the left.
            background.transform.localPosition += new Vector3 (-72, 0, 0);
            moveValue += 1;
            blockPanel.SetActive(true);
            // Called on every step, so the arrows switch as soon as the slide begins.
            BtnManager(view2);
        }

        //左へ移動
        if(LeftBtnTapped == true && moveValue < 10)
        {
            // If both flags were set in one step, both moves would run, cancel out, and raise
            // moveValue by 2 per step.
            background.transform.localPosition += new Vector3 (72, 0, 0);
            moveValue += 1;
            blockPanel.SetActive(true);
            BtnManager(view1);
        }

        // Runs in the step right after the tenth move. It releases input and resets the counter
        // for the next slide.
        if(moveValue >= 10)
        {
            blockPanel.SetActive(false);
            RightBtnTapped = false;
            LeftBtnTapped = false;
            moveValue = 0;
        } 
    }

    //ボタンの表示非表示
    void BtnManager(int view)
    {
        switch(view)
        {
            //画面1の状態
            case view1:
                rightBtn.SetActive(true);
                leftBtn.SetActive(false);
                break;

            //画面2の状態
            case view2:
                rightBtn.SetActive(false);
                leftBtn.SetActive(true);
                break;
            
            default: break;
        }
    }

    //右ボタンが押されたら
    public void TapRightBtn()
    {
        RightBtnTapped = true;
    }

    //左ボタンが押されたら
    public void TapLeftBtn()
    {
        LeftBtnTapped = true;
    }

    //メニューボタンが押されたら
    public void TapMenuBtn()
    {
        menuPanel.SetActive(true);
        AudioManager.instance.SoundSE("s_OK");
    }

    //ヒントボタンが押されたら
    public void TapHintBtn()
    {
        hintPanel.SetActive(true);
        AudioManager.instance.SoundSE("s_OK");
    }

    //結果画面でのヒントボタン
    public void TapHintBtn_inResult()
    {
        hintPanel.SetActive(true);
        AudioManager.instance.SoundSE("s_OK");
    }

    //ボタンを非表示
    public void BtnsFalse()
    {
        rightBtn.SetActive(false);
        leftBtn.SetActive(false);
    }

    //アイテムを取得したら表示
    public void OpenDialog(string itemName)
    {
        dialogPanel.SetActive(true);
        itemImage.sprite = Resources.Load<Sprite>(itemName);
        AudioManager.instance.SoundSE("s_get");
    }

    //アイテム番号のチェック
    public void NumberCheck(int getItemNo)
    {
        // Kept until the next TapOKbtn. If NumberCheck was never called, itemNo is 0, which
        // DisplayItem ignores.
        itemNo = getItemNo;
    }

    //（モーダルウィンドウ）でOKが押されたら
    public void TapOKbtn()
    {
        dialogPanel.SetActive(false);
        itemlistManager.DisplayItem(itemNo);
        AudioManager.instance.SoundSE("s_OK");
    }

    //クリア時の画面配置
    public void StageClear(string resultNo)
    {
        blockPanel.SetActive(false);
        clearPanel.SetActive(true);
        // resultNo is used directly as a Resources path for the result image.
        clearImage.sprite = Resources.Load<Sprite>(resultNo);
        StartCoroutine(OpenBtns("CL"));
    }

    //クリア失敗時の画面配置
    public void StageOut(string resultNo)
    {
        blockPanel.SetActive(false);
        outPanel.SetActive(true);
        outImage.sprite = Resources.Load<Sprite>(resultNo);
        StartCoroutine(OpenBtns("GO"));
    }

    //再挑戦ボタンの表示のためのラグ
    IEnumerator OpenBtns(string resultName)
    {
        // WaitForSeconds uses scaled time, so the retry buttons appear 0.7 seconds after the panel
        // unless the time scale is changed.
        yield return new WaitForSeconds(0.7f);

        //クリア時の表示
        if(resultName == "CL")
        {
            retryBtn2.SetActive(true);
            otherStageBtn2.SetActive(true);
        }
        //クリア失敗時
        else if(resultName == "GO")
        {
            retryBtn3.SetActive(true);
            hintBtn_inResult.SetActive(true);
        }
    } 

    //メニュー画面のキャンセルボタン
    public void TapCancelBtn()
    {
        menuPanel.SetActive(false);
        AudioManager.instance.SoundSE("s_OK");
    }

    //やり直すボタン
    public void TapRetryBtn()
    {
        //今のシーンを呼びなおす
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);

        AudioManager.instance.SoundSE("s_OK");
    }

    //他のステージを見るボタン
    public void TapOtherStageBtn()
    {
        //広告表示
        adCount++;
        // adCount is static and is never reset here, so only the fourth tap shows an ad: taps 1 to
        // 3 and 5 onward show none.
        if(adCount == 4)
        {
            AdManager.instance.OpenInter();
        }
        
        AudioManager.instance.SoundSE("s_OK");
        // LoadScene applies at the next frame, and AudioManager persists across scenes, so the BGM
        // change below still takes effect.
        SceneManager.LoadScene("StageSelect");

        //エンディングのみBGMをstageselectへ戻す
        if(stageName == "Stage24")
        {
            // The track is switched only when sound is on; when muted, unmuting through the footer
            // restores the normal track instead.
            if(AudioManager.pause == false)
            {
                AudioManager.instance.ChangeBGM("normal");
            }
        }
    }
}
