/*
 * Shows the item library. Start reads Resources/CSV/ItemDatabase_cn into a list of semicolon-split
 * rows and then hides every item not yet collected, using PlayerPrefs keys ITEM1 to ITEM26.
 * Tapping a thumbnail opens a dialog filled from that item's row: name, status text, and an image
 * name loaded from Resources/Item.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System.IO;

public class ItemLibraryManager : MonoBehaviour
{
    //UI
    public GameObject dialogPanel;
    public Text itemNameText;
    public Image itemImage;
    public Text itemStatusText;
    /// <summary>
    /// Indexed directly by item ID 1 to 26, so it needs at least 27 elements; element 0 is never
    /// touched.
    /// </summary>
    public Image[] thumbnails;
    public Sprite noGet;    //"？"表示用の画像

    //csvファイル
    private string fileName;        //データベース参照用ファイル
    private TextAsset csvFile;      //参照するファイル
    //csvの中身を2次元リストで読み込む
    private List<string[]> itemDatabase = new List<string[]>();

    void Start()
    {
        //csvファイルを読み込む
        fileName = "ItemDatabase_cn";
        LoadCSV();
    }

    void LoadCSV()
    {
        //CSVを.csvの拡張子で読み込む　ファイル名は他のステージと統一のこと
        csvFile = Resources.Load("CSV/" + fileName) as TextAsset;
        StringReader reader = new StringReader(csvFile.text);

        while (reader.Peek() > -1)
        {
            //データベースから1行ずつ読み取る
            string line = reader.ReadLine();
            string[] values = line.Split(';');
            itemDatabase.Add(values);
        }

        //サムネ画像を"？"に
        RefreshThumbnail();
    }
        
    void RefreshThumbnail()
    {
        // Size 27 lets IDs 1 to 26 index the array directly, leaving slot 0 unused.
        int[] flag = new int[27];

        //itemID基準
        for(int i = 1; i <= 26; i++)
        {
            // Only 0, which is also the default for a missing key, counts as not collected. Such a
            // thumbnail gets the "?" sprite and its EventTrigger disabled, so it cannot call
            // TapThumbnail; every thumbnail therefore needs an EventTrigger component. Any other
            // value leaves the thumbnail as it was set in the scene.
            flag[i] = PlayerPrefs.GetInt("ITEM" + i, 0);

            //未開示
            if(flag[i] == 0)
            {
                //サムネクリック不可に
                thumbnails[i].GetComponent<EventTrigger>().enabled = false;

                //"？"表示
                thumbnails[i].sprite = noGet;
            }
        }
    }

    //スライドへ戻る
    public void TapReturnBtn()
    {
        SceneManager.LoadScene("StageSelect");
        AudioManager.instance.SoundSE("s_OK");
    }

    //OKボタン
    public void TapOkBtn()
    {
        dialogPanel.SetActive(false);
        AudioManager.instance.SoundSE("s_OK");
    }

    //サムネイル
    public void TapThumbnail(int itemID)
    {
        dialogPanel.SetActive(true);

        //csvの値を置き換えもろもろ
        string nameText = itemDatabase[itemID][1];
        // The row index is the line index, so item ID 3 reads the file's fourth line, using
        // columns 1 to 3.
        string statusText = itemDatabase[itemID][2];
        string imageNo = itemDatabase[itemID][3];
        OpenItem(nameText, statusText, imageNo);

        AudioManager.instance.SoundSE("s_get");
    }

    //ビッグイメージ表示
    private void OpenItem(string nameText, string statusText, string imageNo)
    {
        itemNameText.text = nameText;
        itemStatusText.text = statusText;
        // Column 3 names the sprite under Resources/Item.
        itemImage.sprite = Resources.Load<Sprite>("Item/" + imageNo);
    }

}
