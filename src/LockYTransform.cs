using UnityEngine;

/// <summary>
/// Pins the object to its parent's ground plane by zeroing local Y each frame.
/// </summary>
public class LockYTransform : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
    transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
	}
}
