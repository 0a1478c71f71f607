/*
 * Switches a markerless AR scene between an aiming mode and a spawned-animal mode. Start hides the
 * object tagged Player, starts VoidAR markerless tracking and runs DisablePlayer to keep that
 * object hidden while the SpawnTarget sprite is shown. ToggleTracking flips trackingOn. Each
 * direction destroys the current Player object and restarts tracking. Switching on also
 * instantiates the animal chosen by pc.currentAnimal under ARPlane. RefreshTracking toggles twice,
 * 0.1 s apart, so trackingOn ends where it began.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpawnScript : MonoBehaviour 
{
    public bool trackingOn;
    public GameObject player;
    public SpawnTarget st;
    public PlayerChange pc;
    Coroutine disablePlayer;

    void Start()
    {
        player = GameObject.FindWithTag("Player");
        player.SetActive(false);
        st = Camera.main.GetComponent<SpawnTarget>();
        pc = GameObject.Find("Panel_Top").GetComponent<PlayerChange>();
        VoidAR.GetInstance().startMarkerlessTracking();
        disablePlayer = StartCoroutine(DisablePlayer());
    }

    void Update()
    {

    }
    public void ToggleTracking()
    {
       if (trackingOn)
        {
            GetComponentInChildren<Text>().text = "SPAWN ANIMAL";
            // Falls back to a tag lookup when the cached reference is null or already destroyed.
            if (player) DestroyImmediate(player);
            else
            {
                player = GameObject.FindWithTag("Player");
                DestroyImmediate(player);
            }
            VoidAR.GetInstance().resetMarkerless();
            VoidAR.GetInstance().startMarkerlessTracking();
            trackingOn = false;
            st.spawnSprite.gameObject.SetActive(true);
            st.enabled = true;
        }
        else
        {
            // Stops the startup hiding loop before this branch spawns an animal, because
            // DisablePlayer hides whatever the player field holds at each step.
            StopCoroutine(disablePlayer);
            st.spawnSprite.gameObject.SetActive(false);
            st.enabled = false;
            GetComponentInChildren<Text>().text = "DESPAWN ANIMAL";
            if (player) DestroyImmediate(player);
            else
            {
                player = GameObject.FindWithTag("Player");
                DestroyImmediate(player);
            }
            VoidAR.GetInstance().resetMarkerless();
            VoidAR.GetInstance().startMarkerlessTracking();
            trackingOn = true;
            // The animal spawns at the world origin and is then parented to ARPlane; SetParent
            // keeps the world position by default.
            player = Instantiate(pc.animalList[pc.currentAnimal], Vector3.zero, Quaternion.identity);
            player.transform.SetParent(GameObject.Find("ARPlane").transform);
        }
        
    }

    public IEnumerator RefreshTracking()
    {
        yield return new WaitForSeconds(0.1f);
        ToggleTracking();
        yield return new WaitForSeconds(0.1f);
        ToggleTracking();
        // Ends every coroutine on this component, including DisablePlayer if it is still running.
        StopAllCoroutines();
    }
    /// <summary>
    /// Hides the player again every 0.1 s for half a second, then shows the placement sprite and
    /// re-enables targeting; a spawn stops it, so that the spawned animal stays.
    /// </summary>
    public IEnumerator DisablePlayer()
    {
        st.spawnSprite.gameObject.SetActive(true);
        st.enabled = true;
        player.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        player.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        player.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        player.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        player.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        player.SetActive(false);
        st.spawnSprite.gameObject.SetActive(true);
        st.enabled = true;
    }
}
