/*
 * Starts the elephant's attack or drink animation on the object tagged Player. Each action clears
 * the other action's bool so only one is set, and a coroutine resets it after two or seven
 * seconds. Movement_Elephant does not move the body while either bool is true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Actions_Elephant : MonoBehaviour {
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
      anim.SetBool("isDrinking", false);
      anim.SetBool("isAttacking", true);
      StartCoroutine(StopAttack());
    }
  }

  public IEnumerator StopAttack(){
    FindAnim();
    yield return new WaitForSeconds(2.0f);
    anim.SetBool("isAttacking", false);
  }

  public void ActionDrink(){
    if(dPad.dragAmount < 15.0f){
      FindAnim();
      anim.SetBool("isRunning", false);
      anim.SetBool("isAttacking", false);
      anim.SetBool ("isDrinking", true);
      StartCoroutine(StopDrink());
    }
  }

  public IEnumerator StopDrink(){
    FindAnim();
    // A second ActionDrink within seven seconds starts another timer, and the first timer to
    // finish clears isDrinking.
    yield return new WaitForSeconds(7.0f);
    anim.SetBool("isDrinking", false);
  }

  public void FindAnim(){
    anim = GameObject.FindWithTag("Player").GetComponent<Animator>();
  }
}
