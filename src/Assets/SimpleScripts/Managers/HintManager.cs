/*
 * Drives a stage's hint panel. It reads a semicolon-separated database from Resources/CSV and
 * shows column 1 of the row matching the stage number as the hint and column 2 as the answer. The
 * buttons ask AdManager for a rewarded ad, or show an error panel and send an analytics event when
 * the device reports no network. AdManager later calls ReturnReward, which reveals the text, swaps
 * the buttons and stores a per-stage PlayerPrefs flag. Start replays those flags so rewards
 * already earned stay open. Start reads stageNoManager.stageNo, which StageNoManager fills in its
 * own Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using System.IO;

public class HintManager : MonoBehaviour
{
    public GameObject viewHintBtn;      //「ヒントをみる」ボタン
    public GameObject viewAnswerBtn;    //「答えをみる」ボタン
    public GameObject hintLog;          //ヒントを表示する場所
    public GameObject answerLog;        //答えを表示する場所
    public GameObject errorPanel;       //ネットワークエラー表示用パネル

    //スクリプト類
    [SerializeField]
    private StageNoManager stageNoManager;

    //ステージ番号
    private int thisStageNo;

    //見る：報酬
    private string rewardType;

    //テキスト
    private Text hintText;
    private Text answerText;

    //csvファイル
    private string fileName;        //データベース参照用ファイル
    private TextAsset csvFile;      //参照するファイル
    /// <summary>
    /// One entry per file line, with no header skipped, so index equals line index: stage 3 reads
    /// the fourth line.
    /// </summary>
    private List<string[]> hintAnswerDatabase = new List<string[]>();   //ヒントと答えを格納するリスト

    void Start()
    {
        //ステージ番号の取得
        thisStageNo = stageNoManager.stageNo;

        //テキストファイルの取得
        hintText = hintLog.transform.Find("HintTextBox").GetComponent<Text>();
        answerText = answerLog.transform.Find("AnswerTextBox").GetComponent<Text>();

        //csvファイルを読み込む
        fileName = "HintAnswerDatabase_cn";
        // Must run before CheckViewReward, because ReturnReward calls SearchHint and SearchAnswer,
        // which index this list.
        LoadCSV();

        //すでに見た報酬の確認
        CheckViewReward();
    }

    void LoadCSV()
    {
        //CSVを.csvの拡張子で読み込む　ファイル名は他のステージと統一のこと
        csvFile = Resources.Load("CSV/" + fileName) as TextAsset;
        StringReader reader = new StringReader(csvFile.text);

        // Peek returns -1 only at the end of the text, so every line is added, including a last
        // line without a newline. A blank line becomes a one-element array, which keeps later
        // indices aligned.
        while (reader.Peek() > -1)
        {
            //データベースから1行ずつ読み取る
            string line = reader.ReadLine();
            // Split cuts at every ';' with no quoting, so the hint and answer are the second and
            // third segments of the line.
            string[] values = line.Split(';');
            hintAnswerDatabase.Add(values);
        }
    }

    void CheckViewReward()
    {
        //ヒントをすでに見ていた場合
        if(PlayerPrefs.GetInt("VIEW_HINT" + thisStageNo) == 1)
        {
            // GetInt returns 0 for a missing key, so a stage never rewarded skips this branch.
            // Stage 5 checks the key "VIEW_HINT5".
            ReturnReward(1);
        }

        //答えをすでに見ていた場合
        if(PlayerPrefs.GetInt("VIEW_ANSWER" + thisStageNo) == 1)
        {
            // Both checks run independently. When both flags are set, the hint branch first shows
            // the answer button and the answer branch then hides it again.
            ReturnReward(2);
        }
    }

    //「ヒントをみる」キャンセル
    public void TapHintCanselBtn()
    {
        //ヒント画面を退出
        this.gameObject.SetActive(false);
        
        //効果音
        AudioManager.instance.SoundSE("s_OK");
    }

    //「ヒントをみる」
    public void TapViweHintBtn()
    {
        //通信エラー
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            // Only the NotReachable state counts as an error; any other reachability goes on to
            // OpenReward, which may still show nothing if no ad is ready.
            errorPanel.SetActive(true);

            //Analytics
            Reward_SendAnalytics("NetworkError");
        }
        else
        {
            //リワード広告を表示
            AdManager.instance.OpenReward("hint");
        }
    }

    //「答えをみる」
    public void TapViweAnswerBtn()
    {
        //通信エラー
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            errorPanel.SetActive(true);

            //Analytics
            Reward_SendAnalytics("NetworkError");
        }
        else
        {
            //リワード広告を表示
            AdManager.instance.OpenReward("answer");
        }
    }

    //ヒントを表示
    public void SearchHint()
    {
        //データベースから参照して変数へ格納
        string hintString = hintAnswerDatabase[thisStageNo][1];
        hintText.text = hintString;
    }

    //答えの表示
    public void SearchAnswer()
    {
        //データベースから参照して変数へ格納
        string answerString = hintAnswerDatabase[thisStageNo][2];
        answerText.text = answerString;
    }

    //報酬
    public void ReturnReward(int returnNo)
    {
        //ヒント
        if(returnNo == 1)
        {
            //「ヒントをみる」を非表示に
            viewHintBtn.SetActive(false);

            //ヒントを開く
            hintLog.SetActive(true);
            // The answer button is shown only here, so the answer becomes available only after the
            // hint has been revealed.
            SearchHint();

            //答えを見るボタンを表示
            viewAnswerBtn.SetActive(true);

            //セーブ
            PlayerPrefs.SetInt("VIEW_HINT" + thisStageNo, 1);

            //Analytics
            Reward_SendAnalytics("OpenHint");
        }

        //Answer
        else if(returnNo == 2)
        {
            //「答えをみる」を非表示に
            viewAnswerBtn.SetActive(false);

            //答えを開く
            answerLog.SetActive(true);
            // Both branches also run from CheckViewReward in Start, so the PlayerPrefs value is
            // rewritten and the analytics event is sent again on every load of an already rewarded
            // stage.
            SearchAnswer();

            //セーブ
            PlayerPrefs.SetInt("VIEW_ANSWER" + thisStageNo, 1);

            //Analytics
            Reward_SendAnalytics("OpenAnswer");
        }
    }

    //エラーでOKをおされた場合
    public void TapErrorPanelOK()
    {
        errorPanel.SetActive(false);
        AudioManager.instance.SoundSE("s_OK");
    }

    //Analytics
    private void Reward_SendAnalytics(string result)
    {
        // Only these three result strings send an event; any other string sends nothing.
        if(result == "NetworkError")
        {
            AnalyticsEvent.Custom("viewReward", new Dictionary<string, object>
            {{"Result", "NetworkError"}});
        }
        else if(result == "OpenHint")
        {
            AnalyticsEvent.Custom("viewReward", new Dictionary<string, object>
            {{"Result", "OpenHint"}});
        }
        else if(result == "OpenAnswer")
        {
            AnalyticsEvent.Custom("viewReward", new Dictionary<string, object>
            {{"Result", "OpenAnswer"}});
        }
    }
}
