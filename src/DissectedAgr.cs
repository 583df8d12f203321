using UnityEngine;

public class DissectedAgr : MonoBehaviour
{// ловит героя в диапазоне, включает агр на враге.

    public GameObject enemy;
    /// <summary>
    /// Only the first hero contact matters; AGR itself also ignores repeats.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Hero" && !enemy.GetComponent<DissectedCont>().agr)
        {
            enemy.GetComponent<DissectedCont>().AGR();
        }
    }
}
