/*
 * Each time it is enabled, applies the stored music volume and starts playback if the track isn't
 * already playing.
 */
using UnityEngine;

public class GameSoundTrackController : MonoBehaviour
{
    void OnEnable()
    {
        audio.volume = GameSetting.musicVol;
        if (!audio.isPlaying)
        {
            audio.Play();
        }
    }
}  //End of Class
