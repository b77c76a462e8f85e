/*
 * Works out the stage number from the active scene's name in Awake and writes it, after a fixed
 * label, into two Text fields. Because this runs in Awake, scripts that read stageNo in their
 * Start, such as HintManager, see the value already set. Only scenes named Stage1 through Stage24
 * are mapped. Any other scene leaves stageNo at its serialized value, and that value is still
 * displayed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StageNoManager : MonoBehaviour
{
    //テキスト
    public Text inStageNo;
    public Text loadStageNo;

    //シーンネーム
    private string sceneName;

    //テキスト内容
    private string stageText;

    //ステージ番号
    public int stageNo;

    void Awake()
    {
        // The label is placed before the number, so stage 7 shows the label followed by "7" in
        // both texts.
        stageText = "关卡";
        sceneName = SceneManager.GetActiveScene().name;
        NameToNo();
    }

    //シーン名から番号を取得
    public void NameToNo()
    {
        // Matching is exact and case-sensitive: "Stage12" gives 12, while "stage12" or "Stage25"
        // match nothing.
        if(sceneName == "Stage1")
        {
            stageNo = 1;
        }
        else if(sceneName == "Stage2")
        {
            stageNo = 2;
        }
        else if(sceneName == "Stage3")
        {
            stageNo = 3;
        }
        else if(sceneName == "Stage4")
        {
            stageNo = 4;
        }
        else if(sceneName == "Stage5")
        {
            stageNo = 5;
        }
        else if(sceneName == "Stage6")
        {
            stageNo = 6;
        }
        else if(sceneName == "Stage7")
        {
            stageNo = 7;
        }
        else if(sceneName == "Stage8")
        {
            stageNo = 8;
        }
        else if(sceneName == "Stage9")
        {
            stageNo = 9;
        }
        else if(sceneName == "Stage10")
        {
            stageNo = 10;
        }
        else if(sceneName == "Stage11")
        {
            stageNo = 11;
        }
        else if(sceneName == "Stage12")
        {
            stageNo = 12;
        }
        else if(sceneName == "Stage13")
        {
            stageNo = 13;
        }
        else if(sceneName == "Stage14")
        {
            stageNo = 14;
        }
        else if(sceneName == "Stage15")
        {
            stageNo = 15;
        }
        else if(sceneName == "Stage16")
        {
            stageNo = 16;
        }
        else if(sceneName == "Stage17")
        {
            stageNo = 17;
        }
        else if(sceneName == "Stage18")
        {
            stageNo = 18;
        }
        else if(sceneName == "Stage19")
        {
            stageNo = 19;
        }
        else if(sceneName == "Stage20")
        {
            stageNo = 20;
        }
        else if(sceneName == "Stage21")
        {
            stageNo = 21;
        }
        else if(sceneName == "Stage22")
        {
            stageNo = 22;
        }
        else if(sceneName == "Stage23")
        {
            stageNo = 23;
        }
        else if(sceneName == "Stage24")
        {
            stageNo = 24;
        }

        // This runs even when no name matched. Both Text fields must be assigned, or the
        // assignments inside throw.
        refreshStagename();
    }

    //ステージ番号を表示
    void refreshStagename()
    {
        //ロード画面
        loadStageNo.text = stageText + stageNo.ToString();

        //右スライド時
        inStageNo.text = stageText + stageNo.ToString();
    }
}
