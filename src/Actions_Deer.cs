/*
 * Plays the deer's eating animation on the object tagged Player and clears isEating after four
 * seconds; Movement_Deer keeps the body still while that bool is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Actions_Deer : MonoBehaviour {
  public Animator anim;
  public D_Pad dPad;

	// Use this for initialization
	void Start () {
    dPad = GameObject.Find("Panel_D_Pad").GetComponent<D_Pad>();
	}
	
	// Update is called once per frame
	void Update () {
    	
	}

  public void ActionEat(){
    // Skipped once the stick is dragged past 15, where the deer starts walking instead.
    if(dPad.dragAmount < 15.0f){
      FindAnim();
      anim.SetBool("isRunning", false);
      anim.SetBool("isWalking", false);
      anim.SetBool ("isEating", true);
      StartCoroutine (StopEat());
    }
  }

  public IEnumerator StopEat(){
    FindAnim();
    yield return new WaitForSeconds(4.0f);
    anim.SetBool("isEating", false);
  }

  public void FindAnim(){
    anim = GameObject.FindWithTag("Player").GetComponent<Animator>();
  }
}
