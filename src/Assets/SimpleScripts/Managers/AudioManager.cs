/*
 * Owns the game's single AudioSource as a persistent singleton and exposes it statically, so other
 * scripts can stop and restart music directly. Start plays the normal BGM. ChangeBGM swaps the
 * clip by name and restarts it. SoundSE loads a clip from Resources/Sound and plays it once on the
 * same source. The static pause flag acts as the mute switch: it is set by other scripts, and it
 * only suppresses sound effects here.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    /// <summary>
    /// Static, so every script reaches the same source; it is assigned in Awake only by the
    /// instance that survives.
    /// </summary>
    public static AudioSource audioSource;

    //AudioSourceの音声データ
    public AudioClip BGM;
    public AudioClip BGM_no;
    public AudioClip BGM_typing;
    public AudioClip BGM_st25;
    public AudioClip BGM_end;
    AudioClip SE;
    
    //BGMを止めるフラグ
    public static bool pause = false;

    void Awake()
    {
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
        //AudioSourceを取得
        audioSource = this.gameObject.GetComponent<AudioSource>();
    }

    void Start()
    {
        //BGMを設定して再生
        audioSource.clip = BGM;
        audioSource.Play();
    }

    //BGMを変更する処理
    public void ChangeBGM(string BGMname)
    {
        //「no」を表示時の音楽に
        if(BGMname == "no")
        {
            // Every branch sets the clip and calls Play, so the track restarts from its beginning
            // even if it was already playing. Names other than the five listed do nothing, and the
            // pause flag is not checked here, so callers must check it themselves.
            audioSource.clip = BGM_no;
            audioSource.Play();
        }
        //「typing」ステージの音楽に
        else if(BGMname == "typing")
        {
            audioSource.clip = BGM_typing;
            audioSource.Play();
        }
        //ステージ25の音楽に
        else if(BGMname == "st25")
        {
            audioSource.clip = BGM_st25;
            audioSource.Play();
        }
        //通常BGMに
        else if(BGMname == "normal")
        {
            audioSource.clip = BGM;
            audioSource.Play();
        }
        //エンディングに
        else if(BGMname == "end")
        {
            audioSource.clip = BGM_end;
            audioSource.Play();
        }
    }

    //SEを鳴らす処理
    public void SoundSE(string soundName)
    {
        //BGMがOffの場合音声を鳴らさない
        if(!pause)
        {
                // The clip is loaded from Resources on every call and not cached; for example,
                // "s_OK" reads Sound/s_OK.
                SE = Resources.Load<AudioClip>("Sound/" + soundName);
                audioSource.PlayOneShot(SE);
        }
    }
}
