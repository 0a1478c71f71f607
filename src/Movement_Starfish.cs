/*
 * Moves a slow creature from the on-screen pad without animating it. Update turns pad input into a
 * camera-relative flat direction. FixedUpdate applies it as horizontal velocity past a drag of 15
 * and zeroes it otherwise, keeping vertical speed in both cases. Re-enabling the object sends it
 * back to the starting spot.
 */
using UnityEngine;

public class Movement_Starfish : MonoBehaviour
{
    public Vector3 moveDirection;
    public D_Pad dPad;
    public float moveSpeed;
    public Rigidbody rBody;
    public Animator anim;
    public Transform cam;

    public Vector3 iniPos;
    bool iniPosRecorded;

    // Start is called before the first frame update
    void Start()
    {
        dPad = GameObject.Find("Panel_D_Pad").GetComponent<D_Pad>();
        iniPos = transform.localPosition;
        iniPosRecorded = true;
        cam = Camera.main.transform;
        anim = GetComponent<Animator>();
        rBody = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        moveDirection = new Vector3(dPad.direction.x, 0f, dPad.direction.y);
        moveDirection = moveDirection.normalized;

        // Rotating by the camera's yaw lines up pad up with the camera's view across the ground.
        moveDirection = Quaternion.Euler(0f, cam.localEulerAngles.y, 0f) * moveDirection;
    }

    public void FixedUpdate()
    {
        if (dPad.dragAmount > 15f)
        {
            rBody.velocity = new Vector3(moveDirection.x * moveSpeed, rBody.velocity.y, moveDirection.z * moveSpeed);
            // The turn is capped at 360 degrees per second toward the flat move direction.
            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(new Vector3(moveDirection.x, 0f, moveDirection.z)), Time.deltaTime * 360f);
        }
        else
        {
            rBody.velocity = new Vector3(0f, rBody.velocity.y, 0f);

        }


    }



    public void OnEnable()
    {
        if (iniPosRecorded) transform.localPosition = iniPos;
    }


}
