/*
 * Plays the spider's attack or cower animation on the object tagged Player, clearing walking and
 * the other action's bool so only one is set. A coroutine clears it after one second for attack or
 * three for cowering.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Actions_Spider : MonoBehaviour {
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
      anim.SetBool("isWalking", false);
      anim.SetBool ("isScared", false);
      anim.SetBool("isAttacking", true);
      StartCoroutine(StopAttack());
    }
  }

  public IEnumerator StopAttack(){
    FindAnim();
    yield return new WaitForSeconds(1.0f);
    anim.SetBool("isAttacking", false);
  }

  public void ActionCower(){
    // Cowering, like attacking, is ignored while the stick is dragged 15 or more.
    if(dPad.dragAmount < 15.0f){
      FindAnim();
      anim.SetBool("isWalking", false);
      anim.SetBool("isAttacking", false);
      anim.SetBool("isScared", true);
      StartCoroutine(StopCower());
    }
  }

  public IEnumerator StopCower(){
    FindAnim();
    yield return new WaitForSeconds(3.0f);
    anim.SetBool("isScared", false);
  }

  public void FindAnim(){
    anim = GameObject.FindWithTag("Player").GetComponent<Animator>();
  }
}
