/*
 * Runs the title screen. When any network reach is reported, the load panel shows for 0.3 s. The
 * start button sends first-time players to Opening and others to StageSelect, according to the
 * FirstOpen flag that OpeningManager sets.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleManager : MonoBehaviour
{

    public GameObject loadPanel;

    void Awake()
    {
        if(Application.internetReachability != NetworkReachability.NotReachable)
        {
            loadPanel.SetActive (true);
            Invoke ("LoadFinish", 0.3f);
        }
    }

    void LoadFinish()
    {
        loadPanel.SetActive (false);
    }

    public void TapStartBtn()
    {
        loadPanel.SetActive (true);
        AudioManager.instance.SoundSE ("s_OK");  //SE再生：OK

        int opend = PlayerPrefs.GetInt ("FirstOpen");

        if (opend == 1)
        {
            SceneManager.LoadScene ("StageSelect");  //起動２回目
        }
        else
        {
            SceneManager.LoadScene ("Opening");  //起動初回
        }
    }
}
