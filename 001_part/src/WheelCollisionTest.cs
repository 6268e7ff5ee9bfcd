using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;
using System;

[System.Serializable]
public class WheelCollisionTest : MonoBehaviour
{
	/// <summary>
	/// Set only by OnCollisionEnter and shown on screen by OnGUI, so it reflects the most recent
	/// contact.
	/// </summary>
	private bool isOffTrack;
	public virtual void  OnGUI (  )
	{
		GUI.Label( new Rect( ((float)(200)), ((float)(300)), ((float)(100)), ((float)(50)) ), isOffTrack.ToString() );
	}
	public string colliderName;
	public virtual void  OnCollisionEnter ( Collision collision  )
	{
		// Collisions with no contact points leave both fields as they were.
		if (((collision.contacts) == (null)) || ((collision.contacts.Length) < (1)))
		{
			return ;
		}
		colliderName = collision.gameObject.name;
		Debug.Log( colliderName );
		// Exact, case-sensitive name match; any other object clears the flag.
		if (colliderName == "BottomSurface")
		{
			isOffTrack = true;
		}
		else
		{
			isOffTrack = false;
		}
	}
	public virtual void  Main (  )
	{
	}
}
