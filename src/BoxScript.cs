/*
 * A breakable box that opens once, when a collider tagged "Weapon" enters it, playing the open
 * animation and two sounds through the hero's HeroController. 0.6 seconds later it enables the
 * BoxCollider2D on up to two item objects. The open state persists in PlayerPrefs under boxName:
 * saveBox writes the key, and Start checks only that the key exists.
 */
using UnityEngine;

public class BoxScript : MonoBehaviour
{

    public GameObject hero;
    public string boxName;
    public bool isOpen;
    public GameObject item_1;
    public GameObject item_2;
    public AudioClip boxOpen;
    /// <summary>
    /// Counts seconds since the hit; it only advances while timerOn is set.
    /// </summary>
    float timer;
    bool timerOn;

    void Start()
    {
        if (PlayerPrefs.HasKey(boxName))
        {
            GetComponent<Animator>().SetBool("LoadOpen", true);
            if (item_1 != null) { item_1.SetActive(false); }
            if (item_2 != null) { item_2.SetActive(false); }
            // Marking the box open here stops a later weapon hit from replaying the opening.
            isOpen = true;
        }
    }

    void Update()
    {
        if (timerOn)
        {
            timer += Time.deltaTime;
            if (timer >= 0.6f)
            {
                if (item_1 != null) { item_1.GetComponent<BoxCollider2D>().enabled = true; }
                if (item_2 != null) { item_2.GetComponent<BoxCollider2D>().enabled = true; }
                timerOn = false;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Weapon" && !isOpen)
        {
            GetComponent<Animator>().SetBool("Open", true);
            hero.GetComponent<HeroController>().play(boxOpen);
            hero.GetComponent<HeroController>().play(hero.GetComponent<HeroController>().PunchDamage);
            timerOn = true;
            isOpen = true;
        }
    }

    public void saveBox()
    {
        if (isOpen) { PlayerPrefs.SetInt(boxName, 1); }
    }
}
