/*
 * Plays the wolf's attack or howl animation on the object tagged Player. Each action clears
 * running, walking and the other action's bool, sets its own, and starts a coroutine that clears
 * it after one second for attack or four for howling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Actions_Wolf : MonoBehaviour {
  public Animator anim;
  public D_Pad dPad;

	// Use this for initialization
	void Start () {
    dPad = GameObject.Find("Panel_D_Pad").GetComponent<D_Pad>();
	}
	
	// Update is called once per frame
	void Update () {
    	
	}

  public void ActionAttack(){
    if(dPad.dragAmount < 15.0f){
      FindAnim();
      anim.SetBool("isRunning", false);
      anim.SetBool("isWalking", false);
      anim.SetBool("isHowling", false);
      anim.SetBool("isAttacking", true);
      StartCoroutine(StopAttack());
    }
  }

  public IEnumerator StopAttack(){
    FindAnim();
    yield return new WaitForSeconds(1.0f);
    anim.SetBool("isAttacking", false);
  }

  public void ActionHowl(){
    // Only acts while dragAmount is below 15, so a howl cannot start while the stick is pushed.
    if(dPad.dragAmount < 15.0f){
      FindAnim();
      anim.SetBool("isRunning", false);
      anim.SetBool("isAttacking", false);
      anim.SetBool("isWalking", false);
      anim.SetBool("isHowling", true);
      StartCoroutine(StopHowl());
    }
  }

  public IEnumerator StopHowl(){
    FindAnim();
    yield return new WaitForSeconds(4.0f);
    anim.SetBool("isHowling", false);
  }

  public void FindAnim(){
    anim = GameObject.FindWithTag("Player").GetComponent<Animator>();
  }
}
