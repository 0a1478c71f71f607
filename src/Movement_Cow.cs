using UnityEngine;

/// <summary>
/// Joystick-driven movement for the cow, relative to camera yaw, blocked while eating.
/// </summary>
public class Movement_Cow : MonoBehaviour {
  public Vector3 moveDirection;
  public D_Pad dPad;

	// Moving
  public float moveSpeed;
  public float runSpeed;
  public float walkSpeed;

  public Rigidbody rBody;
  public Animator anim;

	// Orientation
	public Transform cam;
  public Vector3 iniPos;
  bool iniPosRecorded;

	// Use this for initialization
	void Start () {
    dPad = GameObject.Find("Panel_D_Pad").GetComponent<D_Pad>();
    iniPos = transform.localPosition;
    iniPosRecorded = true;
    cam = Camera.main.transform; // Orientation
    anim = GetComponent<Animator>();
    rBody = GetComponent<Rigidbody>();
	}

  // Update is called once per frame
  void Update () {
		// Movement with respect to camera direction
		moveDirection = new Vector3(dPad.direction.x, 0, dPad.direction.y); // Control by DPad
    moveDirection = moveDirection.normalized;
    // Only the camera's yaw is applied, so tilting the device does not push the cow up or down.
    moveDirection = Quaternion.Euler(0, cam.localEulerAngles.y, 0) * moveDirection; 
  }

  public void FixedUpdate(){
    // Below 15 the pad counts as at rest; isEating also freezes the cow.
    if(dPad.dragAmount > 15.0f && !anim.GetBool("isEating")){
      // Above 70 the cow runs, and between 15 and 70 it walks.
      if(dPad.dragAmount > 70.0f){ // 跑
        anim.SetBool("isRunning", true);
        anim.SetBool("isWalking", false);
        moveSpeed = runSpeed;
      } else { // 走
        anim.SetBool("isWalking", true);
        anim.SetBool("isRunning", false);
        moveSpeed = walkSpeed;
      }

      // Vertical velocity is kept so gravity still applies.
      rBody.velocity = new Vector3(moveDirection.x * moveSpeed, rBody.velocity.y, moveDirection.z * moveSpeed);
			// Fit desired movement amount result in their own Vector3
      transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(new Vector3(moveDirection.x, 0, moveDirection.z)), Time.deltaTime * 360);
    } else {
      // Only horizontal velocity is zeroed, so the cow still falls.
      rBody.velocity = new Vector3(0, rBody.velocity.y, 0);
      anim.SetBool ("isRunning", false);
      anim.SetBool ("isWalking", false);
    }
  }

  /// <summary>
  /// The position is reset to the local spot recorded in Start each time the object is re-enabled.
  /// </summary>
  public void OnEnable(){ // for Device Orientation Check before running other code
    if(iniPosRecorded) transform.localPosition = iniPos; // for resetting the initial position after rotating the device
  }
}
