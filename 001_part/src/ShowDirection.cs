using System;
using Boo.Lang;
using UnityEngine;
using Math = System.Math;
[Serializable]
public class ShowDirection : MonoBehaviour
{
	bool isDirectionDisplayed;
	public Texture2D Right;
	public Texture2D Left;
	public ShowDirection()
    {
    }
	/// <summary>
	/// Only the collider named "Plate" turns the arrow on and off.
	/// </summary>
	public virtual void OnTriggerExit(Collider other)
	{
		if (other.name == "Plate")
		{
			isDirectionDisplayed = false;
		}
	}
	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.name == "Plate")
		{
			isDirectionDisplayed = true;
		}
	}
	/// <summary>
	/// The object's name, "LeftTurn" or "RightTurn", picks the arrow. Any other name draws nothing.
	/// </summary>
	public virtual void OnGUI()
	{
		if (isDirectionDisplayed && gameObject.name == "LeftTurn")
		{
			GUI.Label(new Rect(Screen.width / 2 - 30, 20, Left.width, Left.height), Left);
		}
		else if (isDirectionDisplayed && gameObject.name == "RightTurn")
		{
			GUI.Label(new Rect(Screen.width / 2 - 30, 20, Right.width, Right.height), Right);
		}
	}
	public virtual void Main()
	{
	}
}
