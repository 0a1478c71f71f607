using UnityEngine;

/// <summary>
/// Follows the target's position plus a world-space offset and copies its rotation every frame.
/// </summary>
public class FixToTarget : MonoBehaviour {
	public Transform target;
	public Vector3 positionOffset;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		gameObject.transform.position = target.position + positionOffset;
    gameObject.transform.rotation = target.rotation;
	}
}
