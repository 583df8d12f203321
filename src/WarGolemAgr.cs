/*
 * Wakes the linked WarGolemCont through AGR once, when a Hero-tagged collider enters this trigger.
 */
using UnityEngine;

public class WarGolemAgr : MonoBehaviour {
	public GameObject enemy;

	void OnTriggerEnter2D(Collider2D col){
		if (col.tag == "Hero" && !enemy.GetComponent <WarGolemCont> ().agr) {
			enemy.GetComponent <WarGolemCont> ().AGR ();
		}
	}
}
