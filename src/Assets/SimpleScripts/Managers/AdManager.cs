/*
 * Keeps one ad controller alive across scene loads. The first instance to wake becomes the static
 * instance, and later copies destroy themselves. The surviving instance initializes Together.TGSDK
 * with the configured ID and preloads ads in Start. Rewarded and interstitial ads are shown only
 * when the SDK reports one can be shown. For a rewarded ad, the requested type is turned into a
 * number, and one second later Reward passes that number to ReturnReward on an object found by
 * name in the current scene.
 */
using UnityEngine;

public class AdManager : MonoBehaviour
{
    public static AdManager instance;

    //広告IDを入力
    [SerializeField]
    private string yoMobID;       //管理画面のIDを入力
    [SerializeField]
    private string rewardID;      //リワードのIDを入力
    [SerializeField]
    private string interVideoID;  //インタースティシャルのIDを入力

    /// <summary>
    /// Set by OpenReward and read by Reward: 1 for "hint", 2 for "answer", 3 for "picture". Any
    /// other type string leaves the previous value in place, so Reward repeats the last reward
    /// kind.
    /// </summary>
    private int rewardNo;

    void Awake()
    {
        // A copy arriving with a newly loaded scene returns before Initialize, so the SDK is
        // initialized only by the instance that stays alive.
        if(instance != null)
        {
            Destroy(this.gameObject);
            return;
        }
        else if(instance == null)
        {
            instance = this;
        }
        DontDestroyOnLoad(this.gameObject);
        //広告初期設定
        Together.TGSDK.Initialize(yoMobID);
    }

    //広告初期設定
    void Start()
    {
        Together.TGSDK.SetDebugModel(true);
        Together.TGSDK.PreloadAd();
    }

    //報酬付き動画広告を呼び出し
    public void OpenReward(string rewardType)
    {
        // When the SDK has no ad ready, nothing happens at all: no ad, no reward and no feedback
        // to the caller.
        if(Together.TGSDK.CouldShowAd(rewardID))
        {
            // Reward is scheduled by a plain one-second timer started after ShowAd, not by an SDK
            // callback.
            Together.TGSDK.ShowAd(rewardID);

            //報酬を変更できるように設定
            if(rewardType == "hint")
            {
                rewardNo = 1;
            }
            else if(rewardType == "answer")
            {
                rewardNo = 2;
            }
            else if(rewardType == "picture")
            {
                rewardNo = 3;
            }

            //1秒後に広告終了しているかのチェック
            Invoke("Reward", 1);        
        }
    }

    //リワードを得る処理
    void Reward()
    {
        //ヒントをみる
        if(rewardNo == 1)
        {
            //ヒント画面の挿入
            GameObject hintpanel = GameObject.Find("HintPanel");
            
            //ヒント表示
            HintManager hintScript = hintpanel.GetComponent<HintManager>();
            // GameObject.Find only returns active objects, so this branch needs an active object
            // named HintPanel carrying a HintManager when the timer fires.
            hintScript.ReturnReward(1);

        }
        //答えをみる
        else if(rewardNo == 2)
        {
            //ヒント画面の挿入
            GameObject hintpanel = GameObject.Find("HintPanel");

            //ヒント表示
            HintManager hintScript = hintpanel.GetComponent<HintManager>();
            hintScript.ReturnReward(2);
        }
        //写真をすべて見る
        else if(rewardNo == 3)
        {
            //ライブラリ画面の挿入
            GameObject manager = GameObject.Find("Manager");
            
            //全て表示
            PictureLibraryManager picScript = manager.GetComponent<PictureLibraryManager>();
            // The picture reward goes to a PictureLibraryManager on the object named Manager, with
            // the same requirement that it be active.
            picScript.ReturnReward(3);
        }
    }

    //インタースティシャル広告を呼び出し
    public void OpenInter()
    {
        if(Together.TGSDK.CouldShowAd(interVideoID))
        {
            Together.TGSDK.ShowAd(interVideoID);
        }
    }
}
