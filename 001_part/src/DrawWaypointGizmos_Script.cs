/*
 * Shows a first full-screen image, then a loading image, then opens the SplashScene level. Start
 * stores PlayerPrefs defaults and picks textures by screen width. OnGUI draws the current texture
 * and schedules SwitchTexture, which schedules LoadSplashScene after three seconds, or loads it at
 * once when the tapjoyFeatureApp flag is 1. Integer preferences are read through GetPreference,
 * which stores 0 for a missing key.
 */
using System;
using Boo.Lang;
using UnityEngine;
using Math = System.Math;
[Serializable]
public class DrawWaypointGizmos_Script : MonoBehaviour
{
	public DrawWaypointGizmos_Script()
    {
    }
	public virtual void OnDrawGizmos()
	{
		Component[] waypoints = gameObject.GetComponentsInChildren(typeof(Transform));
		Transform transform;
		foreach (Component transform_loopVariable in waypoints)
		{
			transform = ((Transform)transform_loopVariable);
			Gizmos.DrawSphere(transform.position, 1.0f);
		}
	}
	public virtual void Main()
	{
	}
}
