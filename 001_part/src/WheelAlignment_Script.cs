using UnityEngine;
using System;

[Serializable]
public class WheelAlignment_Script : MonoBehaviour
{
    public WheelCollider CorrespondingCollider;
    public GameObject SlipPrefab;
    float RotationValue;
    public Transform _transform;
	
	// Use this for initialization
	public void Awake ()
    {
        // Stores this object's own transform once, before any Update runs.
        _transform = transform;
	}
	
	// Update is called once per frame
	public void Update ()
    {
	}
}
