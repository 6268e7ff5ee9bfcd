using UnityEngine;

/// <summary>
/// The player's car: its sounds during the race, and the checkpoints it passes.
/// </summary>
[System.Serializable]
public class Car : MonoBehaviour
{
	public AudioClip carRunningAudioClip;
	public AudioClip backgroundAudioClip;
	public AudioClip wrongWayAlertAudioClip;
	public AudioClip buttonClickAudioClip;

	private AudioSource backgroundAudioSource;
	private AudioSource wrongWayAlertAudioSource;
	private AudioSource buttonClickAudioSource;

	private GameScript gameScript;

	public void Awake()
	{
		// The engine plays on the car's own source, whose pitch PlayerCar_Script sets.
		backgroundAudioSource = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		backgroundAudioSource.loop = true;
		wrongWayAlertAudioSource = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		wrongWayAlertAudioSource.loop = true;
		buttonClickAudioSource = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		buttonClickAudioSource.loop = false;
	}

	public void Start()
	{
		gameScript = (GameScript)Camera.main.GetComponent("GameScript");
	}

	/// <summary>
	/// Reports the checkpoints the player's car passes, as AICar_Script does for the AI cars.
	/// </summary>
	public void OnTriggerEnter(Collider other)
	{
		if (other.tag == "CheckPoint")
			gameScript.AddCheckCount(gameObject, other.name);
	}

	public void GameActiveListener()
	{
		PlayCarRunningAudioClip();
		PlayAudioClipForBackground();
	}

	public void GameOverListener()
	{
		audio.Stop();
		StopWrongWayAlertClip();
	}

	public void FinishPopUpListener()
	{
		backgroundAudioSource.Stop();
	}

	public void PauseAudio()
	{
		audio.Pause();
		backgroundAudioSource.Pause();
		wrongWayAlertAudioSource.Pause();
	}

	/// <summary>
	/// Restarts the engine and the race music, each only while its setting is on.
	/// </summary>
	public void ResumeAudio()
	{
		PlayCarRunningAudioClip();
		PlayAudioClipForBackground();
	}

	public void ButtonClickListener()
	{
		if (GetPreference("Effect") == 0) return;
		buttonClickAudioSource.clip = buttonClickAudioClip;
		buttonClickAudioSource.Play();
	}

	public void PlayWrongWayAlertClip()
	{
		if (GetPreference("Effect") == 0 || wrongWayAlertAudioSource.isPlaying) return;
		wrongWayAlertAudioSource.clip = wrongWayAlertAudioClip;
		wrongWayAlertAudioSource.Play();
	}

	public void StopWrongWayAlertClip()
	{
		wrongWayAlertAudioSource.Stop();
	}

	public void PlayCarRunningAudioClip()
	{
		if (GetPreference("Effect") == 0 || audio.isPlaying) return;
		audio.clip = carRunningAudioClip;
		audio.loop = true;
		audio.Play();
	}

	public void PlayAudioClipForBackground()
	{
		if (GetPreference("Sound") == 0 || backgroundAudioSource.isPlaying) return;
		backgroundAudioSource.clip = backgroundAudioClip;
		backgroundAudioSource.Play();
	}

	/// <summary>
	/// A missing key is stored as 1, so sound and effects start out on, as in the menus.
	/// </summary>
	public int GetPreference(string key)
	{
		if (!PlayerPrefs.HasKey(key))
			SetPreference(key, 1);

		return PlayerPrefs.GetInt(key);
	}

	public void SetPreference(string key, int v)
	{
		PlayerPrefs.SetInt(key, v);
	}
}
