using UnityEngine;

public class WerewolfGround : MonoBehaviour {
    /// <summary>
    /// The target must carry WerewolfCont.
    /// </summary>
    public GameObject enemy; // ссылка на врага ИЛИ на враг_лэйер (в случае с оборотнем 2 уровня)
	


    /// <summary>
    /// Stay rather than Enter keeps OnGround true while standing, even after leaving one of two
    /// overlapping ground colliders.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col) { // скрипт проверки соприкосновения ног о землю
        if (col.tag == "Ground")
        {
            enemy.GetComponent<WerewolfCont>().OnGround = true;
            
        }
    }
    private void OnTriggerExit2D(Collider2D col) // скрипт проверки соприкосновения ног о землю
    {
        if (col.tag == "Ground")
        {
            enemy.GetComponent<WerewolfCont>().OnGround = false;
        }
    }
}
