using UnityEngine;

public class FPS : MonoBehaviour {

	/// How often should the number update?
	public float updateInterval = 0.5f;

	/** Accumulated flips. */
	private float accum;

	/** Frames drawn in this interval. */
	private int frames;

	/** Left time for current interval. */
	private float timeleft;

	/** Current FPS. */
	private string fps;

	public virtual void Start () {
		timeleft = updateInterval;
	}

	public virtual void OnGUI ()
	{
		GUI.Label(new Rect(500, 10, 50, 50), fps);
	}
	
	public virtual void Update () {
		timeleft -= Time.deltaTime;
		// Adds the instantaneous rate of each frame scaled by timeScale, so a paused game adds 0.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Every updateInterval seconds the average of these per-frame rates is published and the
		// counters restart.
		if( timeleft <= 0.0 )
		{
			fps = ""+(accum/frames).ToString("f2");
			timeleft = updateInterval;
			accum = 0;
			frames = 0;
		}
	}
}
