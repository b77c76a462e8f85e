/*
 * Runs stage 11 as a set of flag-driven animations stepped in FixedUpdate. Each animation moves
 * one object by a fixed offset per tick until its counter reaches a limit, then hands off to the
 * next step or to an ending. Public tap and drop handlers set these flags, and the handlers that
 * start a scene first show blockPanel and call BtnsFalse to stop further input. The drum path
 * (StickToDrum, then SetAudience) ends in Clear. The taiko, girl and gun paths end in StageOut
 * through OutFlow1 or OutFlow2.
 */
using System.Collections; using System.Collections.Generic; using UnityEngine;

public class Stage11Manager : MonoBehaviour
{
    private GameObject prefabs;
    private GameObject blockPanel;
    private UIManager uiManager;

    private int thisStageNo = 11;

    public GameObject boss2;
    public GameObject boss14;
    public GameObject boss30;
    public GameObject boss31;
    public GameObject boss32;
    public GameObject otsu1;
    public GameObject otsu2;
    public GameObject police1;
    public GameObject jimi1;
    public GameObject jimi2;
    public GameObject girl1;
    public GameObject ota2;
    public GameObject audience1;
    public GameObject audience2;
    public GameObject taiko;
    public GameObject stick;
    public GameObject gun;
    public GameObject trashbox1_R;
    public GameObject trashbox1_L;
    public GameObject trashbox2_R;
    public GameObject trashbox2_L;
    public GameObject item2;
    /// <summary>
    /// While one of these flags is true, FixedUpdate runs its animation, and it clears the flag
    /// once the matching counter reaches its limit.
    /// </summary>
    private bool policeStop;
    private bool otsuAway;
    private bool otsuStop;
    private bool moveAudience;
    private bool moveOta;
    private bool rightOta;
    private bool leftOta;
    private bool getGun;

    /// <summary>
    /// These are the tick counters for those animations. otsuMoveValue is shared by the otsuAway
    /// and otsuStop runs and is not reset, while otaMoveValue is set back to 0 at each change of
    /// ota2's phase.
    /// </summary>
    private float policeMoveValue;
    private float otsuMoveValue;
    private float audienceMoveValue;
    private float otaMoveValue;

    private void Start()
    {
        // Lookups are by object name. BlockPanel is found through the Prefabs transform, and
        // Transform.Find also returns an inactive child, which GameObject.Find does not.
        prefabs = GameObject.Find("Prefabs");
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        blockPanel = prefabs.transform.Find("BlockPanel").gameObject;
    }

    private void FixedUpdate() 
    {
        // At the default 0.02 s fixed step, 200 ticks of 10 units move otsu1 2000 units right in
        // about 4 s before Clear runs. rightOta and leftOta are cleared at the same time so ota2
        // stops pacing.
        if (otsuAway == true && otsuMoveValue < 200)
        {
            otsu1.SetActive(true);
            otsu1.transform.localPosition += new Vector3(10, 0, 0);
            otsuMoveValue++;
        }
        else if (otsuAway == true && otsuMoveValue >= 200)
        {
            otsuAway = false;
            rightOta = false;
            leftOta = false;
            Clear();
        }

        // In the taiko ending, 70 ticks of 10 units carry otsu1 700 units right from where
        // StickToTaiko placed it, and then OutFlow1 ends the stage.
        if (otsuStop == true && otsuMoveValue < 70)
        {
            otsu1.transform.localPosition += new Vector3(10, 0, 0);
            otsuMoveValue++;
        }
        else if (otsuStop == true && otsuMoveValue >= 70)
        {
            otsuStop = false;
            StartCoroutine(OutFlow1());
        }

        // 42 ticks of 15 units move police1 630 units right. OutFlow2 then runs half a second
        // later through Invoke, which finds the method by its name string.
        if (policeStop == true && policeMoveValue < 42)
        {
            police1.SetActive(true);
            police1.transform.localPosition += new Vector3(15, 0, 0);
            policeMoveValue++;
        }
        else if (policeStop == true && policeMoveValue >= 42)
        {
            policeStop = false;
            Invoke("OutFlow2", 0.5f);
        }

        // audience2 rises 7 units a tick for 15 ticks (105 units) and then starts otsu1's exit,
        // which leads to Clear.
        if (moveAudience == true && audienceMoveValue < 15)
        {
            audience2.transform.localPosition += new Vector3(0, 7, 0);
            audienceMoveValue++;
        }
        else if (moveAudience == true && audienceMoveValue >= 15)
        {
            moveAudience = false;
            otsuAway = true;
        }

        // ota2's phases form an else-if chain, so only one runs per tick. It walks in for 42 ticks
        // at -15 (630 units left), then paces 17 ticks right and 17 ticks left at 12 units (204
        // each way). It repeats this until the end of otsuAway clears rightOta and leftOta.
        if (moveOta == true && otaMoveValue < 42)
        {
            ota2.transform.localPosition += new Vector3(-15, 0, 0);
            otaMoveValue++;
        }
        else if (moveOta == true && otaMoveValue >= 42)
        {
            moveOta = false;
            otaMoveValue = 0;
            rightOta = true;
        }
        else if (rightOta == true && otaMoveValue < 17)
        {
            ota2.transform.localPosition += new Vector3(12, 0, 0);
            // A localScale.x of -1 mirrors ota2 so it faces right while moving right, and the left
            // phase sets it back to 1.
            ota2.transform.localScale = new Vector3(-1, 1, 1);
            otaMoveValue++;
            otsuAway = true;
        }
        else if (rightOta == true && otaMoveValue >= 17)
        {
            rightOta = false;
            otaMoveValue = 0;
            leftOta = true;
        }
        else if (leftOta == true && otaMoveValue < 17)
        {
            ota2.transform.localPosition += new Vector3(-12, 0, 0);
            ota2.transform.localScale = new Vector3(1, 1, 1);
            otaMoveValue++;
        }
        else if (leftOta == true && otaMoveValue >= 17)
        {
            leftOta = false;
            otaMoveValue = 0;
            rightOta = true;
        }

        // This is the gun ending. It waits until TapGun has set getGun and item2 is active, then
        // fires once because getGun is cleared. police1 is placed at (-405, 130) before policeStop
        // moves it.
        if (item2.activeSelf == true && getGun == true)
        {
            blockPanel.SetActive(true);
            uiManager.BtnsFalse();
            boss14.SetActive(true);
            police1.SetActive(true);
            police1.transform.localPosition = new Vector3(-405, 130, 0);
            policeStop = true;
            getGun = false;
            AudioManager.instance.SoundSE("policeStop");
            AudioManager.instance.SoundSE("ex");
        }
    }

    private void Clear()
    {
        // The BGM is switched back only when audio is not paused.
        if (AudioManager.pause == false)
        {
            AudioManager.instance.ChangeBGM("normal");
        }
        uiManager.StageClear("cl,go/cl6");
        AudioManager.instance.SoundSE("GO_a");
        PlayerPrefs.SetInt("PICTURE16", 1);

        // CLEAR keeps the highest stage reached, so clearing stage 11 with a stored 14 leaves 14,
        // while a stored 9 becomes 11.
        if (PlayerPrefs.GetInt("CLEAR", 0) < thisStageNo)
        {
            PlayerPrefs.SetInt("CLEAR", thisStageNo);
        }
    }

    /// <summary>
    /// Swaps otsu1 for otsu2 after 0.5 s, then calls StageOut 1 s later, about 1.5 s after otsu1
    /// stops.
    /// </summary>
    private IEnumerator OutFlow1()
    {
        yield return new WaitForSeconds(0.5f);

        otsu1.SetActive(false);
        otsu2.SetActive(true);
        AudioManager.instance.SoundSE("question");
        yield return new WaitForSeconds(1.0f);

        uiManager.StageOut("cl,go/go1");
        AudioManager.instance.SoundSE("GO_a");
    }

    /// <summary>
    /// Runs by name from the Invoke in FixedUpdate and also records PICTURE15.
    /// </summary>
    private void OutFlow2()
    {
        uiManager.StageOut("cl,go/go6");
        AudioManager.instance.SoundSE("GO_b");
        PlayerPrefs.SetInt("PICTURE15", 1);
    }

    /// <summary>
    /// Replaces the closed right bin with the open one and reveals stick for TapStick.
    /// </summary>
    public void TapTrash_R()
    {
        trashbox1_R.SetActive(false);
        trashbox2_R.SetActive(true);
        stick.SetActive(true);
        AudioManager.instance.SoundSE("trash");
    }

    /// <summary>
    /// Does the same for the left bin, revealing gun for TapGun.
    /// </summary>
    public void TapTrash_L()
    {
        trashbox1_L.SetActive(false);
        trashbox2_L.SetActive(true);
        gun.SetActive(true);
        AudioManager.instance.SoundSE("trash");
    }

    /// <summary>
    /// Only sets getGun here; the police scene starts in FixedUpdate once item2 is also active.
    /// </summary>
    public void TapGun()
    {
        boss2.SetActive(false);
        Destroy(gun);
        uiManager.OpenDialog("Item/m132_gun_pop");
        uiManager.NumberCheck(2);
        getGun = true;
    }

    public void TapStick()
    {
        Destroy(stick);
        uiManager.OpenDialog("Item/m48_stick_pop");
        uiManager.NumberCheck(1);
        // ITEM11 is stored in PlayerPrefs, so the stick stays recorded across sessions.
        PlayerPrefs.SetInt("ITEM11", 1);
    }

    /// <summary>
    /// police1 is not repositioned here, so its run starts from wherever it sits in the scene.
    /// </summary>
    public void TapGirl1()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        boss2.SetActive(false);
        boss32.SetActive(true);
        AudioManager.instance.SoundSE("set");
        policeStop = true;
        AudioManager.instance.SoundSE("policeStop");
        AudioManager.instance.SoundSE("ex");
    }

    public void StickToDrum()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        boss2.SetActive(false);
        jimi1.SetActive(false);
        boss30.SetActive(true);
        jimi2.SetActive(true);
        // SetAudience runs 1 s later by name through Invoke, and the music changes only when audio
        // is not paused.
        Invoke("SetAudience", 1.0f);
        if (AudioManager.pause == false)
        {
            AudioManager.instance.ChangeBGM("no");
            AudioManager.instance.SoundSE("band");
        }
    }

    /// <summary>
    /// Starts the audience and ota2 animations on the same tick. The audience finishing after 15
    /// ticks is what starts otsu1's exit to Clear.
    /// </summary>
    private void SetAudience()
    {
        audience1.SetActive(false);
        audience2.SetActive(true);
        ota2.SetActive(true);
        moveAudience = true;
        moveOta = true;
    }

    public void StickToTaiko()
    {
        blockPanel.SetActive(true);
        uiManager.BtnsFalse();
        boss2.SetActive(false);
        boss31.SetActive(true);
        otsuStop = true;
        otsu1.SetActive(true);
        AudioManager.instance.SoundSE("taiko");
        // otsu1 is activated and placed at (-384, -168) before the 70-tick otsuStop run moves it.
        otsu1.transform.localPosition = new Vector3(-384, -168, 0);
    }
}
