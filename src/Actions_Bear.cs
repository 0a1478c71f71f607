/*
 * Drives the bear's attack and stand-up animations: each action sets one Animator bool on the
 * object tagged Player and starts a coroutine that clears it after a fixed wait. Movement_Bear's
 * FixedUpdate stops moving the body while either bool is true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Actions_Bear : MonoBehaviour {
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
    // Only fires while the stick is pushed less than 15, below the walking threshold; dragAmount
    // is 0 when no drag is in progress.
    if(dPad.dragAmount < 15.0f){
      FindAnim();
      anim.SetBool("isRunning", false);
      anim.SetBool("isStanding", false);
      anim.SetBool ("isAttacking", true);
      StartCoroutine(StopAttack());
    }
  }

  public IEnumerator StopAttack(){
    FindAnim();
    yield return new WaitForSeconds(2.0f);
    anim.SetBool("isAttacking", false);
  }

  public void ActionStandup(){
    if(dPad.dragAmount < 15.0f){
      FindAnim();
      anim.SetBool("isRunning", false);
      anim.SetBool ("isAttacking", false);
      anim.SetBool ("isStanding", true);
      StartCoroutine(StopStandup());
    }
  }

  public IEnumerator StopStandup(){
    FindAnim();
    yield return new WaitForSeconds(6.0f);
    anim.SetBool("isStanding", false);
  }

  public void FindAnim(){
    anim = GameObject.FindWithTag("Player").GetComponent<Animator>();
  }

}
