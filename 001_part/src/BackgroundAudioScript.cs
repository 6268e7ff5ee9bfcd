/*
 * Plays a looping background clip that survives scene loads, muted at start when the stored Sound
 * preference is 0; other scripts later mute it or change its volume.
 */
using UnityEngine;

[System.Serializable]
public class BackgroundAudioScript : MonoBehaviour
{
  public AudioClip audioClip;
  private AudioSource audioSource;
  private float volume = 0.5f;

  // Use this for initialization
  public virtual void Awake ()
  {
    DontDestroyOnLoad (gameObject);
  }

  public virtual void Start ()
  {
    audioSource = (AudioSource)gameObject.AddComponent (typeof(AudioSource));
    audioSource.audio.loop = true;
    audioSource.audio.volume = volume; 
    audioSource.audio.clip = audioClip;
    if (GetPreference ("Sound") == 0) {
      audioSource.audio.mute = true;
    }
    audioSource.audio.Play ();
  }

  public virtual int GetPreference (string key)
  {
    // A missing key is first stored as 1, so sound defaults to on.
    if (!PlayerPrefs.HasKey (key)) {
      SetPreference (key, 1);
    }

    return PlayerPrefs.GetInt (key);
  }

  public virtual void SetPreference (string key,int v)
  {
    PlayerPrefs.SetInt (key, v);
  }

  public virtual void SetMute (bool v)
  {
    audioSource.audio.mute = v;
  }

  public virtual void SetVolume (float v)
  {
    audioSource.audio.volume = v;
  }

  public virtual void SetVolume ()
  {
    // Restores the 0.5 default held in the volume field.
    audioSource.audio.volume = volume; 
  }
}
