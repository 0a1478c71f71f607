using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Virtual joystick that clamps the stick within MovementRange of the base and publishes a unit
/// direction plus the stick's distance from the base.
/// </summary>
public class D_Pad : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler, IDropHandler, IPointerUpHandler, IPointerDownHandler{

	public GameObject base_D, stick;
	public Camera hudCam;
  public Vector3 stickCenter;
	public bool fixDpadPosition;
	public bool hideOnTouchEnded;
	public int n;
	public Vector3 direction;
	public float MovementRange;

  public Vector2 startPos;
  public float dragAmount;

  public Vector3 baseFixedPos;

	void Start(){
    base_D = GameObject.Find("Button_D_Pad_Base");
    baseFixedPos = base_D.transform.localPosition;
    stick = GameObject.Find("Button_D_Pad_Stick");
    stickCenter = stick.transform.localPosition;
    // The range scales with screen width; on a 1080 pixel wide screen it is 77, since integer
    // division drops the remainder.
    MovementRange = Screen.width / 14;
		// Both images stay hidden until a drag begins.
		if (hideOnTouchEnded) {
			base_D.GetComponent<Image> ().enabled = false;
			stick.GetComponent<Image> ().enabled = false;
		}
	}

	// Update is called once per frame
	void Update () {
		GetDirection ();
	}

  public void OnPointerUp(PointerEventData data){
  }

  public void OnPointerDown(PointerEventData data){
    startPos = data.position;
  }

  public void OnDrag(PointerEventData data){
    // The distance is taken from the stick position left by the previous drag event, so it lags
    // one event behind. It is counted in pixels of a 1080 pixel wide screen, so that its cap near
    // MovementRange (77 there) stays above the running threshold of 70 on every screen.
    dragAmount = new Vector2(stick.transform.position.x - base_D.transform.position.x, stick.transform.position.y - base_D.transform.position.y).magnitude * 1080 / Screen.width;

    float x = data.delta.x;
    float y = data.delta.y;
    // Adding the delta to the current position places the stick one step ahead of the finger.
    Vector3 disDrag = new Vector3(x + data.position.x, y + data.position.y, 0) - base_D.transform.position;
    if(Vector3.Magnitude(disDrag) < MovementRange){
      stick.transform.position = new Vector3(x + data.position.x, y + data.position.y, 0);
    }else{
      // Beyond the range the stick is pinned to the circle's edge in the drag direction.
      stick.transform.position = base_D.transform.position + MovementRange * Vector3.Normalize(disDrag);
    }
  }

  public void OnDrop(PointerEventData data){
  }

  public void OnEndDrag(PointerEventData data){
    // The stick returns to its local origin, which assumes it is centred on the base.
    stick.GetComponent<Transform>().localPosition = Vector3.zero;
    direction = Vector3.zero;
    if (hideOnTouchEnded) {
	    base_D.GetComponent<Image> ().enabled = false;
	    stick.GetComponent<Image> ().enabled = false;
    }
    // Zeroing this stops movement and unlocks the action buttons, which require it below 15.
    dragAmount = 0.0f;
  }

	public void OnBeginDrag (PointerEventData data){
		if (fixDpadPosition == false) {
			// A floating joystick recentres the base under the finger where the drag starts.
			base_D.transform.position = data.position;
		}
		base_D.GetComponent<Image> ().enabled = true;
		stick.GetComponent<Image> ().enabled = true;
	}

	public void GetDirection(){
		// The stick resting on the base gives a zero vector, and normalizing zero leaves it zero,
		// so direction is zero at rest.
		direction = stick.GetComponent<Transform> ().position - base_D.GetComponent<Transform> ().position;
		direction.Normalize ();
  }
}
