using UnityEngine;

/// <summary>
/// Opens the settings panel and pauses the game by setting timeScale to 0.
/// </summary>
public class Button_Settings : MonoBehaviour
{
    public GameObject panel;

    // Start is called before the first frame update
    void Start()
    {
        panel.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Escape, the Android back key, opens the panel; the panel's own script closes it with the
        // same key.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OpenPanel();
        }
    }

    public void OpenPanel()
    {
        panel.SetActive(true);
        Time.timeScale = 0f;
    }
}
