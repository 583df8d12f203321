using UnityEngine;

public class spearLight_5 : MonoBehaviour
{
    public GameObject hero;
    public GameObject missile;
    public float damage;
    public Transform rotObj;
    public Transform rotParent;
    bool fired;

    private void OnTriggerEnter2D(Collider2D col)
    {
        // Layer 8 colliders are the only ones that fire the missile, and the fired flag stops a
        // second enemy entering in the same physics step from spawning another before Destroy
        // takes effect.
        if (col.gameObject.layer == 8 && !fired)
        {
            rotObj.LookAt(col.GetComponent<EnemyStats>().DamagePosition);
            // The missile takes its rotation from rotParent while only rotObj is aimed, so rotObj
            // should sit under rotParent for the aim to reach the missile.
            GameObject m = Instantiate(missile, rotObj.position, rotParent.rotation, hero.GetComponent<HeroStats>().nextRoomObjects.GetComponent<LinkToObjects>().Obj_1.transform.parent);
            m.GetComponent<SpellDamage>().hero = hero;
            m.GetComponent<SpellDamage>().damage = damage;
            hero.GetComponent<HeroController>().play(hero.GetComponent<HeroMagic>().FireSword_1_Sound);
            fired = true;
            Destroy(gameObject);
        }
    }
}
