using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the instantaneous frame rate of the last frame.
/// </summary>
public class FPS_Counter : MonoBehaviour
{
    public Text t;
    public float fps;
    // Start is called before the first frame update
    void Start()
    {
        t = GetComponent<Text>();
        // A very high target effectively removes the frame cap so the counter shows the real rate.
        Application.targetFrameRate = 6000;
    }

    // Update is called once per frame
    void Update()
    {
        if (gameObject.activeInHierarchy)
            FPSCounter();
    }

    public void FPSCounter()
    {
        // Uses the unscaled delta, so the rate still shows while paused; e.g. 0.02 s gives 50.
        fps = 1.0f / Time.unscaledDeltaTime;
        t.text = fps.ToString();

    }
}
