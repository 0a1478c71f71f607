/*
 * Moves a walking animal from the on-screen pad, walking for short drags and running for long
 * ones. Update converts pad input into a direction on the ground plane relative to the camera.
 * FixedUpdate writes horizontal velocity, turns the body and keeps the walk and run flags so that
 * at most one is set. Movement is suspended while the eating flag is on.
 */
using UnityEngine;

public class Movement_Horse : MonoBehaviour
{
    public Vector3 moveDirection;
    public D_Pad dPad;
    public float moveSpeed;
    public float runSpeed;
    public float walkSpeed;
    public Rigidbody rBody;
    public Animator anim;
    public Transform cam;

    public Vector3 iniPos;
    bool iniPosRecorded;

    // Start is called before the first frame update
    void Start()
    {
        dPad = GameObject.Find("Panel_D_Pad").GetComponent<D_Pad>();
        // Taken in Start; OnEnable before the first Start leaves the placed position as it is.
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

        // Rotating by the camera's yaw makes the input camera-relative: up on the pad follows the
        // camera's facing across the ground.
        moveDirection = Quaternion.Euler(0f, cam.localEulerAngles.y, 0f) * moveDirection;
    }

    public void FixedUpdate()
    {
        // While the eating flag is set, the else branch holds the animal still and clears both
        // gait flags.
        if (dPad.dragAmount > 15f && !anim.GetBool("isEating"))
        {
            if (dPad.dragAmount > 70f)
            {
                anim.SetBool("isRunning", true);
                anim.SetBool("isWalking", false);
                moveSpeed = runSpeed;
            }
            else
            {
                anim.SetBool("isWalking", true);
                anim.SetBool("isRunning", false);
                moveSpeed = walkSpeed;
            }

                rBody.velocity = new Vector3(moveDirection.x * moveSpeed, rBody.velocity.y, moveDirection.z * moveSpeed);
            // Each physics step caps the turn at 360 times the step length, e.g. 7.2 degrees for a
            // 0.02 s step.
            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(new Vector3(moveDirection.x, 0f, moveDirection.z)), Time.deltaTime * 360f);
        }
        else
        {
            rBody.velocity = new Vector3(0f, rBody.velocity.y, 0f);
            anim.SetBool("isRunning", false);
            anim.SetBool("isWalking", false);
        }


     }



    public void OnEnable()
    {
        if (iniPosRecorded) transform.localPosition = iniPos;
    }


}
