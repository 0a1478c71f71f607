/*
 * Triggers the cat's attack animation on the object tagged Player and clears the isAttacking bool
 * one second later; Movement_Cat holds the body still while that bool is true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Actions_Cat : MonoBehaviour {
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
      anim.SetBool("isAttacking", true);
      StartCoroutine(StopAttack());
    }
  }

  public IEnumerator StopAttack(){
    FindAnim();
    yield return new WaitForSeconds(1.0f);
    anim.SetBool("isAttacking", false);
  }

  /// <summary>
  /// Re-read on each call, so it follows whichever object currently has the Player tag.
  /// </summary>
  public void FindAnim(){
    anim = GameObject.FindWithTag("Player").GetComponent<Animator>();
  }
}
