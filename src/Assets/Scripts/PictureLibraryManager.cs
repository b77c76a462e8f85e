/*
 * Runs the picture album. It loads picture and hint-key rows from a semicolon-separated text
 * resource, then locks every thumbnail whose PICTURE number preference is still 0. Stage managers
 * set those preferences to 1 at their endings, which unlocks the thumbnail here. Tapping a
 * thumbnail opens a detail dialog, and tapping a hint key opens a hint panel. Viewing a hint goes
 * through AdManager's reward request when online, and both the network error and the successful
 * ReturnReward are reported as analytics events.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PictureLibraryManager : MonoBehaviour
{

    public GameObject dialogPanel;  //画面ウィンドウを入れる

    public Image pictureImage;
    public Text pictureStatusText;  //画面ウィンドウに表示する文章を入れる
    public Image[] thumbnails;  //サムネイル配列
    public Sprite noGet;  //未取得スプライト

    public GameObject hintPanel;
    public Text hintLogText;
    public GameObject viewHintBtn;

    public GameObject errorPanel;

    /// <summary>
    /// The row index is the pictureID passed from the thumbnail tap. Column 1 holds the status
    /// text, and column 2 holds the sprite name under Resources/Picture.
    /// </summary>
    List<string[]> pictureDatabase = new List<string[]>();  //絵図鑑情報配列
    /// <summary>
    /// The row index is the keyID from TapHintKey, and column 1 holds the hint text.
    /// </summary>
    List<string[]> hintKeyDatabase = new List<string[]>();  //ヒントキー情報配列

    string statusFileName;  //参照CSVファイル名
    TextAsset csvFile;  //参照CSVファイル格納用


    void Start()
    {
        //使用するCSVファイルの指定
        statusFileName = "PictureDatabase_cn";

        //CSVファイル読み込み
        LoadCSV();
    }

    void LoadCSV()
    {
        //CSVファイルの読み込み        
        csvFile = Resources.Load("CSV/" + statusFileName) as TextAsset;   //データベース情報を文字列で取得
        // The resource needs at least 49 lines. Past the end ReadLine returns null, and Split
        // would then throw.
        StringReader reader = new StringReader(csvFile.text);   //csvファイル内の文字列を1行ずつ読み込む用

        //絵図鑑情報読み込み
        for(int i = 0; i <= 32; i++)
        {
            string line = reader.ReadLine();    //CSVファイル1行を格納
            string[] values = line.Split(';');  //";"ごとで区切り
            pictureDatabase.Add(values);   //格納            
        }

        //ヒントキー情報読み込み
        for(int i = 33; i <= 48; i++)
        {
            string line = reader.ReadLine();    //CSVファイル1行を格納
            string[] values = line.Split(';');  //";"ごとで区切り
            hintKeyDatabase.Add(values);   //格納            
        }

        //アルバム画像の反映
        RefreshThumbnail();
    }

    void RefreshThumbnail()
    {
        // Sized 33 so that index i matches picture number 1–32. The thumbnails array likewise
        // needs at least 33 entries.
        int[] pictureNo = new int[33];

        for (int i = 1; i <= 32; i++)
        {
            pictureNo[i] = PlayerPrefs.GetInt ("PICTURE" + i, 0);

            // A locked picture loses its tap trigger, shows noGet and reveals its HintKey child.
            // An unlocked one keeps its scene setup.
            if (pictureNo[i] == 0)
            {
                thumbnails[i].GetComponent<EventTrigger> ().enabled = false;  //解放されてなければタップ不可

                thumbnails [i].sprite = noGet;  //サムネイル画像を未開放なら"きみょう"に
                GameObject hintKey = thumbnails[i].transform.Find ("HintKey").gameObject;
                hintKey.SetActive (true);  //ヒントキー表示
            }
        }
    }

    public void TapReturnBtn()
    {
        SceneManager.LoadScene ("StageSelect");
        AudioManager.instance.SoundSE ("s_OK");  //SE再生：OK
    }

    public void TapOkBtn()
    {
        dialogPanel.SetActive(false);    //ダイアログパネルを消す
        AudioManager.instance.SoundSE ("s_OK");  //SE再生：OK
    }

    public void TapThumbnail(int pictureID)    //サムネイルタップで画像表示
    {
        dialogPanel.SetActive(true);  //ダイアログパネルを出す
        string statusText = pictureDatabase[pictureID][1];  //画像データのステータスを取得
        string imageNo = pictureDatabase[pictureID][2];  //画像データのナンバーを取得
        OpenItem(statusText, imageNo);  //開く
        AudioManager.instance.SoundSE ("s_get");  //SE再生：パネルを開く音
    }

    public void TapHintKey(int keyID)
    {
        hintPanel.SetActive(true);  //ヒントパネルを出す

        // The hint button comes back on every open, even after ReturnReward hid it for an earlier
        // key.
        if (viewHintBtn.activeSelf == false)
        {
            viewHintBtn.SetActive (true);  //ヒントボタン表示
        }

        string hintLogString = hintKeyDatabase[keyID] [1];  //ヒントログを取得
        hintLogText.text = hintLogString;  //ヒントログを反映

        AudioManager.instance.SoundSE ("s_OK");  //SE再生：OK
    }

    public void TapViewHintBtn()
    {
        //ネット環境がない場合、エラーパネルを表示する
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            errorPanel.SetActive (true);
            Reward_SendAnalytics("NetworkError");
        }
        else
        {
            AdManager.instance.OpenReward ("picture");  //ヒント開放リクエスト
        }
    }

    public void ReturnReward(int returnNo)    //動画の確認完了時に呼び出される
    {
        // Only code 3 hides the button; any other value leaves it visible.
        if(returnNo == 3)  //成功時
        {
            viewHintBtn.SetActive (false);  //ヒントボタンを消す

            Reward_SendAnalytics("OpenHint");
        }
    }

    public void TapCancelBtn()
    {
        hintPanel.SetActive(false);    //ヒントパネルを消す
        AudioManager.instance.SoundSE ("s_OK");  //SE再生：OK
    }

    public void TapErrorPanelOK()
    {
        errorPanel.SetActive(false);    //エラーパネルを消す
        AudioManager.instance.SoundSE ("s_OK");  //SE再生：OK
    }

    //各画像を開く処理
    void OpenItem(string statusText, string imageNo)
    {
        pictureStatusText.text = statusText;
        pictureImage.sprite = Resources.Load<Sprite>("Picture/" + imageNo);
    }

    void Reward_SendAnalytics(string result)
    {
        if(result == "NetworkError")
        {
            AnalyticsEvent.Custom("viewReward",new Dictionary<string, object>{{"Album", "NetworkError"}});
        }
        else if(result == "OpenHint")
        {
            AnalyticsEvent.Custom("viewReward",new Dictionary<string, object>{{"Album", "OpenHint"}});
        }
    }
}
