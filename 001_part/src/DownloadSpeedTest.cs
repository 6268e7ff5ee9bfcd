/*
 * Estimates connection speed by timing a file download and flags slow connections for other code
 * through Constants.isConnectionSlow. OnGUI starts the Download coroutine and a fresh ping
 * whenever once is set. The coroutine records the elapsed time and sets once again fifteen seconds
 * later, so the measurement repeats.
 */
using UnityEngine;
using System.Collections;

public class DownloadSpeedTest : MonoBehaviour {
	
	public string url = "http://downloads.example/Demo/carumba.jpg";
	public float startTime;
	public float EllapesTime;
	public bool once=true;
	public float pingTime;
	public Ping pi;
	public float Bandwidth;
	public GUISkin skin;

	public int x;
	public int y;

	public virtual void  Start (){
		Time.timeScale = 1;
		Debug.Log("InStart");
		pi = new Ping("203.0.113.15");
	}
	
	public virtual void  OnGUI (){
		GUI.skin = skin;

		if (once){
			StartCoroutine("Download");
			pi.DestroyPing ();
			pi = new Ping("203.0.113.15");
			once = false;
		}

		if (pi.isDone) {
			pingTime = pi.time;
		}

		Bandwidth = 101/EllapesTime;
		Debug.Log(Bandwidth.ToString ());
	}
	
	public virtual void  Update (){
		// For example, an EllapesTime of 0.05 gives 2020, which is at least 1536, so the
		// connection counts as fast.
		if (Bandwidth >= 1536) {
			Constants.isConnectionSlow = false;
		} else {
			Constants.isConnectionSlow = true;
		}
	}

	public virtual IEnumerator  Download (){
		startTime = Time.time;
		WWW www = new WWW (url);
		yield return	www;
		EllapesTime = Time.time - startTime;
		Invoke ("SetOnce", 15); 
	}

	public virtual void  SetOnce (){
		once = true;
	}
}
