/*
 * Plays the stage's closing sequence. The player collects an item and drags it onto the bike,
 * which calls MetToBike. Tapping the character then swaps poses and fades to black; while the
 * screen is dark the game UI is hidden and the bike is swapped. The screen then fades back in, the
 * bike slides off to the left, and a second fade-out loads the "End" scene. FixedUpdate runs each
 * timed phase as a per-physics-step counter, and the flags hand control from one phase to the
 * next: fadeOut, then fadeIn, then bikeAway, then fadeOut again with endStart set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Stage24Manager : MonoBehaviour
{
    //UI
    GameObject prefabs;
    GameObject blockPanel;
    UIManager uiManager;

    //UIボタン
    public GameObject rightBtn;
    public GameObject hintBtn;
    public GameObject menuBtn;
    public GameObject itemList;
    public GameObject stageNo;

    //シーン内の参照
    public GameObject otsu7;
    public GameObject otsu8;

    //アイテム
    public GameObject met;

    //画像
    public GameObject bike1;
    public GameObject bike3;
    public GameObject bike4;

    //フェードアウト
    public GameObject fadePanel;
    public Image fadePanel_image;
    //フラグ
    bool usedMet = false;
    bool fadeOut = false;
    bool fadeIn = false;
    bool bikeAway = false;
    /// <summary>
    /// Decides what a finished fade-out does: false hides the UI and swaps the bike, true loads the
    /// End scene.
    /// </summary>
    bool endStart = false;
    //動き
    float fadeValue = 0;
    /// <summary>
    /// Counts bike steps: 100 steps of -8 move the bike 800 local units to the left.
    /// </summary>
    float bikeMoveValue = 0;

    void Start()
    {
        prefabs = GameObject.Find("Prefabs");
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        //UI
        blockPanel = prefabs.transform.Find("BlockPanel").gameObject;

        //BGM
        if (AudioManager.pause == false)
        {
            // The stage BGM is started only when audio is not paused.
            AudioManager.instance.ChangeBGM("st25");
        }
    }

    /// <summary>
    /// Timed phases advance once per physics step, so their length depends on the fixed timestep
    /// rather than on frame rate.
    /// </summary>
    void FixedUpdate()
    {
        //fadeOut処理
        if (fadeOut == true && fadeValue < 150)
        {
            fadePanel_image.color += new Color(0 / 255f, 0 / 255f, 0 / 255f, 0.008f);
            fadeValue++;
        }
        else if (fadeOut == true && fadeValue >= 150)
        {
            fadeOut = false;
            fadeValue = 0;

            // The fade-out started by TapOtsu_2 runs with endStart false; the one started after
            // the bike leaves runs with it true.
            if (endStart == false)
            {
                UIdelete();
                SetBike();
            }
            else if (endStart == true)
            {
                SceneManager.LoadScene("End");
            }
        }
        //fadeIn処理
        if (fadeIn == true && fadeValue < 150)
        {
            fadePanel_image.color += new Color(0 / 255f, 0 / 255f, 0 / 255f, -0.008f);
            fadeValue++;
        }
        else if (fadeIn == true && fadeValue >= 150)
        {
            fadeIn = false;
            fadeValue = 0;
            // The bike waits 1.5 seconds after the screen clears before leaving.
            Invoke("StartBike", 1.5f);
        }

        //バイク動く処理
        if (bikeAway == true && bikeMoveValue < 100)
        {
            bike4.transform.localPosition += new Vector3(-8f, 0, 0);
            bikeMoveValue++;
        }
        else if (bikeAway == true && bikeMoveValue >= 100)
        {
            // Once the bike has moved off, the final fade-out starts and is marked to end the
            // game.
            bikeAway = false;
            fadeOut = true;
            endStart = true;
        }
    }

    void StartBike()
    {
        bikeAway = true;
        AudioManager.instance.SoundSE("bike");
    }

    void UIdelete()
    {
        rightBtn.SetActive(false);
        hintBtn.SetActive(false);
        menuBtn.SetActive(false);
        itemList.SetActive(false);
        stageNo.SetActive(false);
    }

    void SetBike()
    {
        // Runs while the screen is fully black, so the swap to bike4 is hidden.
        bike3.SetActive(false);
        otsu8.SetActive(false);
        bike4.SetActive(true);
        AudioManager.instance.SoundSE("set");
        fadeIn = true;
    }

    public void TapMet()
    {
        // Removes the item from the scene, shows its pop-up, and stores ITEM25 as obtained in
        // PlayerPrefs.
        Destroy(met);
        uiManager.OpenDialog("Item/m127_met_pop");
        uiManager.NumberCheck(1);
        PlayerPrefs.SetInt("ITEM25", 1);
    }

    public void TapOtsu()
    {
        if (usedMet == true)
        {
            // Input is blocked for the rest of the sequence, and this method only acts after the
            // bike has been set up.
            blockPanel.SetActive(true);
            bike3.transform.localPosition = new Vector3(-153f, 20f, 0);
            StartCoroutine(TapOtsu_2());
        }
    }

    /// <summary>
    /// Waits 0.5 seconds before the pose change and another 0.5 seconds before starting the first
    /// fade-out.
    /// </summary>
    IEnumerator TapOtsu_2()
    {
        yield return new WaitForSeconds(0.5f);
        otsu7.SetActive(false);
        otsu8.SetActive(true);
        AudioManager.instance.SoundSE("boss4");
        yield return new WaitForSeconds(0.5f);
        // The panel must be active for its image alpha to show during the fade.
        fadePanel.SetActive(true);
        fadeOut = true;
    }

    /// <summary>
    /// Called from Stage24_Item1 when the item is dropped on the event point; it swaps bike1 for
    /// bike3 and unlocks TapOtsu.
    /// </summary>
    public void MetToBike()
    {
        bike1.SetActive(false);
        bike3.SetActive(true);
        usedMet = true;
        AudioManager.instance.SoundSE("set");
    }
}
