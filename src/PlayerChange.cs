/*
 * Switches the shown animal by keeping one index into two parallel lists, the animal prefabs and
 * their action panels, and stores the index in PlayerPrefs. A seconds counter, kept across runs,
 * gates an ad that may play on each switch. When tracking is on, a switch replaces the
 * Player-tagged object with the new prefab under ARPlane.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class PlayerChange : MonoBehaviour
{

    public int currentAnimal;
    public List<GameObject> animalList;
    public List<GameObject> actionPanelList;
    public Text animalName;
    public SpawnScript ss;
    public GameObject buttonPrevious;
    public GameObject buttonNext;
    public int currAdTime;
    /// <summary>
    /// Seconds between ads. With 120, ShowAd does nothing until 120 ticks have passed.
    /// </summary>
    public int adTime = 120;

    // Start is called before the first frame update
    void Start()
    {
        currAdTime = PlayerPrefs.GetInt("CurrAdTime", 0);
        // Ticks once a second from now on. OnDestroy saves the count, so it carries into the next
        // run.
        InvokeRepeating("UpdateAdTime", 0f, 1f);
        currentAnimal = PlayerPrefs.GetInt("currAnimal", 0);
        // The stored index must lie within both lists.
        actionPanelList[currentAnimal].SetActive(true);
        animalName.text = animalList[currentAnimal].name;
        ss = GameObject.Find("Button_Spawn").GetComponent<SpawnScript>();
    }

    public void UpdateAdTime()
    {
        currAdTime++;
    }

    public void OnDestroy()
    {
        PlayerPrefs.SetInt("CurrAdTime", currAdTime);
    }

    public void ShowAd()
    {
        if (currAdTime >= adTime)
        {
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
                // The counter resets only when an ad actually shows. If none is ready, the count
                // stays high and the next press tries again.
                currAdTime = 0;
            }

            else
            {
                Debug.Log("Ads not ready for default zone");
            }

        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }



    public void NextAnimal()
    {
        ShowAd();
        if (currentAnimal < animalList.Count - 1) {
            actionPanelList[currentAnimal].SetActive(false);
            currentAnimal++;
            actionPanelList[currentAnimal].SetActive(true);

            if (ss.trackingOn)
            {
                Transform playerPos = GameObject.FindWithTag("Player").transform;
                Vector3 pos = playerPos.localPosition;
                Quaternion rot = playerPos.localRotation;

                // The new animal is spawned at the old world pose and parented to ARPlane. It then
                // takes the old local pose before the old object is destroyed.
                GameObject animal = Instantiate(animalList[currentAnimal], playerPos.position, playerPos.rotation);
                animal.transform.SetParent(GameObject.Find("ARPlane").transform);

                animal.transform.localPosition = pos;
                animal.transform.localRotation = rot;

                Destroy(playerPos.gameObject);
            }

            animalName.text = animalList[currentAnimal].name;
            PlayerPrefs.SetInt("currAnimal", currentAnimal);
            buttonPrevious.SetActive(true);
            // E.g. with 3 animals, moving from 1 to 2 reaches the last index and hides Next.
            if (currentAnimal == animalList.Count - 1)
            {
                buttonNext.SetActive(false);
            }
        }
        else
        {
            buttonNext.SetActive(false);
        }
    }

    public void PreviousAnimal()
    {
        ShowAd();
        if (currentAnimal > 0)
        {
            actionPanelList[currentAnimal].SetActive(false);
            currentAnimal--;
            actionPanelList[currentAnimal].SetActive(true);

            if (ss.trackingOn)
            {
                Transform playerPos = GameObject.FindWithTag("Player").transform;
                Vector3 pos = playerPos.localPosition;
                Quaternion rot = playerPos.localRotation;

                GameObject animal = Instantiate(animalList[currentAnimal], playerPos.position, playerPos.rotation);
                animal.transform.SetParent(GameObject.Find("ARPlane").transform);

                animal.transform.localPosition = pos;
                animal.transform.localRotation = rot;

                Destroy(playerPos.gameObject);
            }

            animalName.text = animalList[currentAnimal].name;
            PlayerPrefs.SetInt("currAnimal", currentAnimal);
            buttonNext.SetActive(true);
            // Reaching index 0 hides Previous. Next was reshown above because a later animal now
            // exists.
            if (currentAnimal == 0)
            {
                buttonPrevious.SetActive(false);
            }
        }
        else
        {
            buttonPrevious.SetActive(false);
        }
    }


}
