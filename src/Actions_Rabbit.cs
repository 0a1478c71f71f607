/*
 * Plays the rabbit's jump-up or look-out animation on the object tagged Player. Each action clears
 * running, jumping and the other action's bool before setting its own, and a coroutine clears it
 * two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Actions_Rabbit : MonoBehaviour {
  public Animator anim;
  public D_Pad dPad;

	// Use this for initialization
	void Start () {
    dPad = GameObject.Find("Panel_D_Pad").GetComponent<D_Pad>();
	}
	
	// Update is called once per frame
	void Update () {
    	
	}

  public void ActionJumpUp(){
    // Ignored while the stick is dragged 15 or more; dragAmount drops to 0 when a drag ends.
    if(dPad.dragAmount < 15.0f){
      FindAnim();
      anim.SetBool("isRunning", false);
      anim.SetBool ("isJumping", false);
      anim.SetBool ("isLookingOut", false);
      anim.SetBool("isJumping_Up", true);
      StartCoroutine(StopJumpUp());
    }
  }

  public IEnumerator StopJumpUp(){
    FindAnim();
    // Starting the other action within these two seconds does not stop this timer.
    yield return new WaitForSeconds(2.0f);
    anim.SetBool("isJumping_Up", false);
  }

  public void ActionLookOut(){
    if(dPad.dragAmount < 15.0f){
      FindAnim();
      anim.SetBool("isRunning", false);
      anim.SetBool ("isJumping", false);
      anim.SetBool ("isJumping_Up", false);
      anim.SetBool ("isLookingOut", true);
      StartCoroutine(StopLookOut());
    }
  }

  public IEnumerator StopLookOut(){
    FindAnim();
    yield return new WaitForSeconds(2.0f);
    anim.SetBool("isLookingOut", false);
  }

  public void FindAnim(){
    anim = GameObject.FindWithTag("Player").GetComponent<Animator>();
  }
}
