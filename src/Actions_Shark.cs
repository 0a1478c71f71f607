/*
 * Plays the shark's attack animation on the object tagged Player, stopping swimming first, and
 * clears isAttacking after two seconds; nothing happens while the D_Pad drag is 15 or more.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Actions_Shark : MonoBehaviour {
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
      anim.SetBool("isSwimming", false);
      anim.SetBool("isAttacking", true);
      // Each call starts its own timer.
      StartCoroutine(StopAttack());
    }
  }

  public IEnumerator StopAttack(){
    FindAnim();
    yield return new WaitForSeconds(2.0f);
    anim.SetBool("isAttacking", false);
  }

  public void FindAnim(){
    anim = GameObject.FindWithTag("Player").GetComponent<Animator>();
  }
}
