/*
 * Handles the footer buttons. Start sets the sound icon from the shared AudioManager.pause flag
 * and shows the "new" marks stored in PlayerPrefs under PIC_NEW and ITEM_NEW. The library buttons
 * show a loading panel, load their scene and clear the matching mark. The sound button toggles the
 * pause flag and stops the shared AudioSource, or restarts the normal BGM. The settings and cancel
 * buttons open and close panels.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FooterAreaManager : MonoBehaviour
{
    //フッター設定
    public GameObject settingPanel;
    public Image soundBtn;
    public Sprite soundOn;
    public Sprite soundOff;

    //ロードパネル
    public GameObject loadPanel;

    //「！」
    public GameObject picNew;
    public GameObject itemNew;

    void Start()
    {
        //サウンド画像の初期化
        if(AudioManager.pause == false)
        {
            soundBtn.GetComponent<Image>().sprite = soundOn;
        }
        else if(AudioManager.pause == true)
        {
            soundBtn.GetComponent<Image>().sprite = soundOff;
        }

        //NEW表示確認
        if(PlayerPrefs.GetInt("PIC_NEW") == 1)
        {
            // A mark stays hidden unless its key holds exactly 1; a missing key reads as 0.
            picNew.SetActive(true);
        }

        if(PlayerPrefs.GetInt("ITEM_NEW") == 1)
        {
            itemNew.SetActive(true);
        }
    }

    //写真ライブラリボタン
    public void TapPictureLibraryBtn()
    {
        //ロード画面
        loadPanel.SetActive(true);

        // LoadScene applies at the next frame, so the sound effect and the PlayerPrefs reset below
        // still run in this call.
        SceneManager.LoadScene("PictureLibrary");
        AudioManager.instance.SoundSE("s_OK");

        if(picNew == enabled)
        {
            //セーブ値初期化（一個開けたら以降はNEW表示させない）
            PlayerPrefs.SetInt("PIC_NEW", 0);
            picNew.SetActive(false);
        }
    }

    //アイテムライブラリボタン
    public void TapItemLibraryBtn()
    {
        //ロード画面
        loadPanel.SetActive(true);

        SceneManager.LoadScene("ItemLibrary");
        AudioManager.instance.SoundSE("s_OK");

        if(itemNew == enabled)
        {
            //セーブ値初期化（一個開けたら以降はNEW表示させない）
            PlayerPrefs.SetInt("ITEM_NEW", 0);
            itemNew.SetActive(false);
        }
    }

    //パネルを閉じる
    public void TapFooterCancelBtn()
    {
        // The button is found by name among active objects and its parent is hidden, so this
        // closes whichever panel currently holds an active FooterCancelBtn.
        GameObject footerCancelBtn = GameObject.Find("FooterCancelBtn");
        GameObject footerCancelPanel = footerCancelBtn.transform.parent.gameObject;
        footerCancelPanel.SetActive(false);

        AudioManager.instance.SoundSE("s_OK");
    }

    //設定ボタン
    public void TapSettingBtn()
    {
        settingPanel.SetActive(true);

        AudioManager.instance.SoundSE("s_OK");
    }

    //サウンドボタン
    public void TapSoundBtn()
    {
        //ミュートに
        if(AudioManager.pause == false)
        {
            // Stop silences the BGM, and SoundSE also checks this flag, so muting silences sound
            // effects as well.
            AudioManager.pause = true;
            AudioManager.audioSource.Stop();
            soundBtn.sprite = soundOff;
        }
        //ミュートオフ
        else if(AudioManager.pause == true)
        {
            AudioManager.pause = false;
            AudioManager.audioSource.Play();
            // Unmuting always switches to the normal track from its beginning, whatever track was
            // playing before the mute.
            AudioManager.instance.ChangeBGM("normal");
            soundBtn.sprite = soundOn;
        }
    }

    //お知らせボタン
    public void TapInfoBtn()
    {
        Application.OpenURL("https://studio.example/");
    }
}
