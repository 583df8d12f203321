/*
 * Moves the hero to another room. While the hero stays in the trigger, a fade Animator is switched
 * on and a 0.3 s timer starts. When it expires, Update teleports the hero to heroPos, snaps camera
 * target and camera, swaps backgrounds, destroys the previous room's spawned clone and spawns this
 * room's objects.
 */
using UnityEngine;

public class TransRoom : MonoBehaviour {
	public Transform heroPos;
	public bool trans;
	bool timerOn;
	float timer;
	GameObject hero;
	public GameObject BackgroundOn, BackgroundOff, blackBack, nextRoomObjects, plotObject;
	public string plotName;

	// Update is called once per frame
	void Update () {
		if(timerOn){
			timer +=Time.deltaTime;
			// The jump happens only after 0.3 s with the fade Animator's On flag set, then the
			// fade is switched off.
			if(timer >= 0.3f){
				blackBack.GetComponent<Animator>().SetBool("On", false);
				hero.transform.position = heroPos.position;
				hero.GetComponent<HeroController>().camFollowObject.transform.position = hero.GetComponent<HeroController>().camFollowTransform.position;
				// The camera takes the follow object's x and y and a fixed z of -42, so it lands
				// on the new room instead of panning there.
				hero.GetComponent<HeroController>().cam.transform.position = new Vector3(hero.GetComponent<HeroController>().camFollowObject.transform.position.x, hero.GetComponent<HeroController>().camFollowObject.transform.position.y, -42);
				if(BackgroundOn != null){BackgroundOn.SetActive(true);}
				if(BackgroundOff != null){BackgroundOff.SetActive(false);}
				hero.GetComponent<HeroController>().startWatSplash = false;
				// The clone stored on HeroStats by the previous transition is destroyed before
				// instObjects stores a new one, so only one room clone is tracked at a time.
				if(hero.GetComponent<HeroStats>().nextRoomObjects != null){Destroy(hero.GetComponent<HeroStats>().nextRoomObjects.gameObject);}
				instObjects();
				timer = 0;
				timerOn = false;
			}
		}
	}
	void OnTriggerStay2D(Collider2D col){
		// The !timerOn check keeps repeated OnTriggerStay2D calls from restarting the fade and
		// timer during the delay.
		if(col.tag == "Hero" && !timerOn){
			blackBack.GetComponent<Animator>().SetBool("On", true);
			hero = col.gameObject;
			timerOn = true;
		}
	}
	public void instObjects(){
		if(nextRoomObjects != null){
			GameObject nextObjs = Instantiate(nextRoomObjects, nextRoomObjects.transform.position, nextRoomObjects.transform.rotation);
			nextObjs.SetActive(true);
			hero.GetComponent<HeroStats>().nextRoomObjects = nextObjs;
		}
		// plotObject is activated only while PlayerPrefs has no key named plotName; once that key
		// exists it stays off on later visits.
		if(plotObject != null && !PlayerPrefs.HasKey(plotName)){plotObject.SetActive(true);}
	}
}
