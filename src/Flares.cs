using UnityEngine;

/// <summary>
/// Keeps this object at a fixed offset of 2 on every axis from the target each frame.
/// </summary>
public class Flares : MonoBehaviour {
	public Transform target;
	Vector3 offset;

	// Use this for initialization
	void Start () {
		offset = new Vector3(2,2,2);

	}
	
	// Update is called once per frame
	void Update () {
		transform.position = target.position + offset;
	}
}
