/*
 * Plays the penguin's shake animation on the object tagged Player and clears isShaking after two
 * seconds, if the D_Pad drag is under 15.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Actions_Penguin : MonoBehaviour {
  public Animator anim;
  public D_Pad dPad;

	// Use this for initialization
	void Start () {
    dPad = GameObject.Find("Panel_D_Pad").GetComponent<D_Pad>();
	}
	
	// Update is called once per frame
	void Update () {
    	
	}

  public void ActionShake(){
    if(dPad.dragAmount < 15.0f){
      FindAnim();
      anim.SetBool("isRunning", false);
      anim.SetBool ("isShaking", true);
      StartCoroutine(StopShake());
    }
  }

  public IEnumerator StopShake(){
    FindAnim();
    yield return new WaitForSeconds(2.0f);
    anim.SetBool("isShaking", false);
  }

  public void FindAnim(){
    // Fetched on each call, so the animator follows whichever object has the Player tag.
    anim = GameObject.FindWithTag("Player").GetComponent<Animator>();
  }

}
