/*
 * Moves a walking animal from the on-screen pad and picks walk or run by how far the pad is
 * dragged. Update builds a flat, camera-relative direction. FixedUpdate sets the horizontal
 * velocity, turns the body and sets the walk and run animator flags. While the eating flag is set,
 * the animal is held still. Start records the starting spot, and OnEnable restores it on later
 * re-enables.
 */
using UnityEngine;

public class Movement_Giraffe : MonoBehaviour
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
        // Normalized so speed does not depend on how far the pad is pushed; e.g. x 0.3 and z 0.4
        // become 0.6 and 0.8.
        moveDirection = moveDirection.normalized;

        moveDirection = Quaternion.Euler(0f, cam.localEulerAngles.y, 0f) * moveDirection;
    }

    public void FixedUpdate()
    {
        if (dPad.dragAmount > 15f && !anim.GetBool("isEating"))
        {
            // A drag of 50 walks at walkSpeed, and a drag of 80 runs at runSpeed; both gait flags
            // are set so that only one is on.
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
            // Turns at most 360 degrees per second toward the move direction, because the step is
            // scaled by the physics time step.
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
