/*
 * Moves a swimming animal from the on-screen pad. FixedUpdate steers by the pad, lunges forward
 * while the attacking flag is set, or stops. Update converts pad input into a direction on the
 * ground plane relative to the camera. The swim flag follows pad-driven movement. OnEnable returns
 * the animal to the spot Start recorded.
 */
using UnityEngine;

public class Movement_Shark : MonoBehaviour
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
        // The attacking flag overrides the pad, so steering is ignored until it clears.
        if (dPad.dragAmount > 15f && !anim.GetBool("isAttacking"))
        {
            rBody.velocity = new Vector3(moveDirection.x * moveSpeed, rBody.velocity.y, moveDirection.z * moveSpeed);
            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(new Vector3(moveDirection.x, 0f, moveDirection.z)), Time.deltaTime * 360f);
            anim.SetBool("isSwimming", true);
        }
        else if (anim.GetBool("isAttacking"))
        {
            // The lunge follows the current facing at 1.5 times moveSpeed, e.g. 2 becomes 3, and
            // leaves isSwimming unchanged.
            rBody.velocity = new Vector3(transform.forward.x * 1.5f * moveSpeed, rBody.velocity.y, transform.forward.z * 1.5f * moveSpeed);
        }

        else
        {
            rBody.velocity = new Vector3(0f, rBody.velocity.y, 0f);
            anim.SetBool("isSwimming", false);
        }


    }



    public void OnEnable()
    {
        if (iniPosRecorded) transform.localPosition = iniPos;
    }


}
