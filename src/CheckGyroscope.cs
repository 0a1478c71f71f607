using UnityEngine;

/// <summary>
/// Hides its own object, the gyroscope notice, when the device has a gyroscope.
/// </summary>
public class CheckGyroscope : MonoBehaviour {

  // Use this for initialization
  void Start () {
    if(SystemInfo.supportsGyroscope){
      // Once deactivated, this object's Update no longer runs.
      gameObject.SetActive(false);
    }
  }

  // Update is called once per frame
  void Update () {

  }
}
