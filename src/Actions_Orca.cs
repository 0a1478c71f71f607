/*
 * Plays the orca's attack or eat animation on the object tagged Player. Each action clears
 * swimming and the other action's bool, sets its own, and starts a coroutine that clears it after
 * two seconds for attack and one for eating.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Actions_Orca : MonoBehaviour {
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
    // A drag of 15 or more means the stick is in use, so the action is ignored.
    if(dPad.dragAmount < 15.0f){
      FindAnim();
      anim.SetBool("isSwimming", false);
      anim.SetBool ("isEating", false);
      anim.SetBool ("isAttacking", true);
      StartCoroutine(StopAttack());
    }
  }

  public IEnumerator StopAttack(){
    FindAnim();
    yield return new WaitForSeconds(2.0f);
    anim.SetBool("isAttacking", false);
  }

  public void ActionEat(){
    if(dPad.dragAmount < 15.0f){
      FindAnim();
      anim.SetBool("isSwimming", false);
      anim.SetBool ("isAttacking", false);
      anim.SetBool ("isEating", true);
      StartCoroutine(StopEat());
    }
  }

  public IEnumerator StopEat(){
    FindAnim();
    yield return new WaitForSeconds(1.0f);
    anim.SetBool("isEating", false);
  }

  public void FindAnim(){
    anim = GameObject.FindWithTag("Player").GetComponent<Animator>();
  }
}
