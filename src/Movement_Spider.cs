/*
 * Moves a crawling animal from the on-screen pad. Update maps pad input onto the ground plane
 * relative to the camera. FixedUpdate sets horizontal velocity, turns the body and sets the walk
 * flag. Movement stops while either the scared or the attacking flag is set. Start records the
 * spot that re-enables restore.
 */
using UnityEngine;

public class Movement_Spider : MonoBehaviour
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

        moveDirection = Quaternion.Euler(0f, cam.localEulerAngles.y, 0f) * moveDirection;
    }

    public void FixedUpdate()
    {
        // Either the scared flag or the attacking flag sends control to the else branch, which
        // stops the animal and clears the walk flag.
        if (dPad.dragAmount > 15f && !anim.GetBool("isScared") && !anim.GetBool("isAttacking"))
        {
            rBody.velocity = new Vector3(moveDirection.x * moveSpeed, rBody.velocity.y, moveDirection.z * moveSpeed);
            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(new Vector3(moveDirection.x, 0f, moveDirection.z)), Time.deltaTime * 360f);
            anim.SetBool("isWalking", true);
        }
        else
        {
            rBody.velocity = new Vector3(0f, rBody.velocity.y, 0f);
            anim.SetBool("isWalking", false);
        }


    }



    public void OnEnable()
    {
        // Later re-enables snap the animal back to the spot Start recorded.
        if (iniPosRecorded) transform.localPosition = iniPos;
    }


}
