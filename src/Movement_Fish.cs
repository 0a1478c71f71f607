/*
 * Drives a swimming animal from the on-screen pad. Update turns pad input into a flat,
 * camera-relative direction, and FixedUpdate applies it to the rigidbody and switches the swim
 * animation. Start looks up the pad and the camera in the scene, and re-enabling the object puts
 * it back at its starting spot.
 */
using UnityEngine;

public class Movement_Fish : MonoBehaviour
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

        // Rotating by the camera's yaw makes pushing up on the pad move the animal away from the
        // camera.
        moveDirection = Quaternion.Euler(0f, cam.localEulerAngles.y, 0f) * moveDirection;
    }

    public void FixedUpdate()
    {
        // A drag beyond 15 moves the animal. Below it the animal stops sideways but keeps its
        // vertical speed, so falling continues.
        if (dPad.dragAmount > 15f)
        {
            rBody.velocity = new Vector3(moveDirection.x * moveSpeed, rBody.velocity.y, moveDirection.z * moveSpeed);
            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(new Vector3(moveDirection.x, 0f, moveDirection.z)), Time.deltaTime * 360f);
            anim.SetBool("isSwimming", true);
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
