using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Handles settings panel buttons and restores time when closed.
/// </summary>
public class Panel_Settings : MonoBehaviour
{
    public string rateURL;
    public string buyURL;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Update only runs while the panel is active, so Escape closes it only once open.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ClosePanel();
        }
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void RateApp()
    {
        Application.OpenURL(rateURL);
    }

    public void ClosePanel()
    {
        gameObject.SetActive(false);
        // Resumes time paused by Button_Settings.OpenPanel.
        Time.timeScale = 1f;
    }

    public void BuyFullVersion()
    {
        Application.OpenURL(buyURL);
    }


}
