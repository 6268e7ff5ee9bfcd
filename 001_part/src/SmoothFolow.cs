using System;
using Boo.Lang;
using UnityEngine;
using Math = System.Math;
[Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFolow : MonoBehaviour
{
	public GameScript gameScript;
	public Car carScript;
	public float NOSDamping = 0.5f;
	public Transform target;
	public float distance = 10f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3f;
	public Transform _transform;
	public float wantedRotationAngle;
	public float wantedHeight;
	public float currentRotationAngle;
	public float currentHeight;
	public Quaternion currentRotation;
	public SmoothFolow()
    {
    }
	public virtual void Awake()
	{
		_transform = transform;
	}
	public virtual void Start()
	{
		gameScript = (GameScript)GetComponent("GameScript");
	}
	public virtual void LateUpdate()
	{
		try
		{
			bool flag = gameScript.isGameActive;
			if (!flag)
			{
				return;
			}
			target = gameScript.GetCarObject().transform;
			if (!(bool)target)
			{
				return;
			}
			AssignCarScript();
			wantedRotationAngle = target.eulerAngles.y;
			wantedHeight = target.position.y + height;
			currentRotationAngle = _transform.eulerAngles.y;
			currentHeight = _transform.position.y;
			// With rotationDamping 3 at 60 frames per second, each frame closes about 3/60 = 5% of
			// the remaining gap; LerpAngle takes the shorter way across 0/360.
			currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
			currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
			currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
			_transform.position = target.position;
			// Only yaw goes into this offset, so it stays level when the car pitches or rolls.
			_transform.position -= currentRotation * Vector3.forward * distance;
			float newHeight = currentHeight;
			Vector3 position = _transform.position;
			position.y = newHeight;
			_transform.position = position;
			_transform.LookAt(target);
		}
		catch (Exception)
		{
			Debug.Log("Exception");
		}
	}
	public virtual void AssignCarScript()
	{
		if (carScript != null)
		{
			Debug.Log("Returning not null");
		}
		else
		{
			carScript = (Car)target.GetComponent("Car");
		}
	}
	public virtual void Main()
	{
	}
}
