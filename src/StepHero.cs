/*
 * Plays footstep sounds when this trigger touches step-tagged colliders, picking one of three
 * clips at random, and for EnemyStep colliders plays one of three clips held by that collider's
 * LinkToObjects, all through the hero's HeroController.
 */
using UnityEngine;

public class StepHero : MonoBehaviour {
	public GameObject hero;
	public AudioClip step_1;
	public AudioClip step_2;
	public AudioClip step_3;
	void OnTriggerEnter2D(Collider2D col){
		// Hero steps are gated by stepCd, which is set here but not cleared in this file;
		// EnemyStep sounds have no such gate.
		if(col.tag == "step" && !hero.GetComponent<HeroController>().stepCd){
			// Random.Range with int arguments excludes the upper bound, so step is 1, 2 or 3.
			int step = Random.Range(1, 4);
			hero.GetComponent<HeroController>().stepCd = true;
			if(step == 1){
				hero.GetComponent<HeroController>().play(step_1);
			}
			if(step == 2){
				hero.GetComponent<HeroController>().play(step_2);
			}
			if(step == 3){
				hero.GetComponent<HeroController>().play(step_3);
			}
		}
		if(col.tag == "EnemyStep"){
			int step = Random.Range(1, 4);
			if(step == 1){
				hero.GetComponent<HeroController>().play(col.GetComponent<LinkToObjects>().sound_1);
			}
			if(step == 2){
				hero.GetComponent<HeroController>().play(col.GetComponent<LinkToObjects>().sound_2);
			}
			if(step == 3){
				hero.GetComponent<HeroController>().play(col.GetComponent<LinkToObjects>().sound_3);
			}
		}
	}
}
