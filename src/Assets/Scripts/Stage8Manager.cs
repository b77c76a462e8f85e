/*
 * RegentToBoss hides boss2, shows boss25 and plays the clothe effect through the shared
 * AudioManager.
 */
using UnityEngine;

public class Stage8Manager : MonoBehaviour
{
    public GameObject boss2;
    public GameObject boss25;

    //----ドラッグイベント----
    public void RegentToBoss()
    {
        boss2.SetActive(false);
        boss25.SetActive(true);
        AudioManager.instance.SoundSE("clothe");
    }
}
