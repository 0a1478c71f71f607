/*
 * Moves a flying animal from the on-screen pad with two speeds and no animator changes. Update
 * derives a flat direction relative to the camera. FixedUpdate chooses walkSpeed or runSpeed by
 * drag length and applies it to horizontal velocity while keeping vertical velocity. Start records
 * the spot that later re-enables return to.
 */
using UnityEngine;

public class Movement_Seagull : MonoBehaviour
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

        moveDirection = Quaternion.Euler(0f, cam.localEulerAngles.y, 0f) * moveDirection;
    }

    public void FixedUpdate()
    {
        if (dPad.dragAmount > 15f)
        {
            // A drag of 50 uses walkSpeed and a drag of 90 uses runSpeed. moveSpeed keeps the last
            // choice after release.
            if (dPad.dragAmount > 70f)
            {
                moveSpeed = runSpeed;
            }
            else
            {
                moveSpeed = walkSpeed;
            }

            rBody.velocity = new Vector3(moveDirection.x * moveSpeed, rBody.velocity.y, moveDirection.z * moveSpeed);
            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(new Vector3(moveDirection.x, 0f, moveDirection.z)), Time.deltaTime * 360f);
        }
        else
        {
            // Below a drag of 15 only horizontal motion stops; vertical speed is kept.
            rBody.velocity = new Vector3(0f, rBody.velocity.y, 0f);

        }


    }



    public void OnEnable()
    {
        if (iniPosRecorded) transform.localPosition = iniPos;
    }


}
