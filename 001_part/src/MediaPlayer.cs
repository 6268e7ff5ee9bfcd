using System;
using Boo.Lang;
using UnityEngine;
using Math = System.Math;
[Serializable]
public class MediaPlayer : MonoBehaviour
{
	public int addHeight;
	public MediaPlayer()
    {
    }
	public virtual void Start()
	{
		MediaPlayerManager.mediaPlayerFinished += CreateAdd;
		MediaPlayerManager.mediaPlayerCancelled += CreateAdd;
		MediaPlayerBinding.play();
	}
	public virtual void OnDisable()
	{
		// Removing the handlers here keeps the static events from calling into a disabled
		// component.
		MediaPlayerManager.mediaPlayerFinished -= CreateAdd;
		MediaPlayerManager.mediaPlayerCancelled -= CreateAdd;
	}
	public virtual void Update()
	{
		bool flag = true;
		if (MediaPlayerBinding.isPlaying() == flag)
		{
			MediaPlayerBinding.stop();
			SetPreference("CustomSongSelected", 1);
		}
	}
	public virtual void CreateAdd()
	{
	}
	public virtual void ShowMediaPicker()
	{
		Debug.Log("in media player");
	}
	public virtual int GetPreference(string key)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			SetPreference(key, 0);
		}
		return PlayerPrefs.GetInt(key);
	}
	public virtual void SetPreference(string key, int v)
	{
		PlayerPrefs.SetInt(key, v);
	}
	public virtual void Main()
	{
	}
}
