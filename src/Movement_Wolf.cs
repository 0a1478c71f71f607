/*
 * Moves a four-legged animal from the on-screen pad, walking or running by drag length. Update
 * builds a camera-relative ground direction. FixedUpdate sets velocity and facing and keeps the
 * walk and run flags so that at most one is set. Howling or attacking flags freeze movement and
 * clear both gait flags. Start records the spot that OnEnable restores.
 */
using UnityEngine;

public class Movement_Wolf : MonoBehaviour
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

        // Rotating by the camera's yaw makes pad input camera-relative; the vertical input maps
        // onto the z axis before the turn.
        moveDirection = Quaternion.Euler(0f, cam.localEulerAngles.y, 0f) * moveDirection;
    }

    public void FixedUpdate()
    {
        if (dPad.dragAmount > 15f && !anim.GetBool("isHowling") && !anim.GetBool("isAttacking"))
        {
            // Drags from 15 up to 70 walk at walkSpeed, and drags above 70 run at runSpeed; e.g.
            // 100 runs.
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
            // Each physics step turns by at most 360 times the step length in degrees.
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
