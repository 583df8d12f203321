/*
 * Explodes on first contact with a ground-tagged collider, spawns damage in the current room, then
 * removes the ball.
 */
using UnityEngine;

public class earthball : MonoBehaviour {
    public GameObject explosion;
    float damage;
    public int level;
    public GameObject hero;
    public AudioClip expSound;
    public float timer;
	void Update () {
        timer += Time.deltaTime;
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "Ground")
        {
            GameObject clon = Instantiate(explosion, transform.position, Quaternion.identity, hero.GetComponent<HeroStats>().
            nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);
            // Damage grows with impact speed and the hero's runes. For example, a ball at speed 10
            // with 2 runes deals 10 × 5.3 + 2 × 3 = 59.
            damage = GetComponent<Rigidbody2D>().velocity.magnitude * 5.3f + hero.GetComponent<HeroStats>().runes * 3f;
            clon.GetComponent<SpellDamage>().damage = damage;
            clon.GetComponent<SpellDamage>().hero = hero;
            clon.GetComponent<SpellDamage>().SkillLevel = level;
            hero.GetComponent<HeroController>().play(expSound);
            Destroy(this.gameObject);
        }
        
    }
}
