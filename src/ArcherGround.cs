/*
 * Sets the linked enemy's ArcherCont.OnGround to true while it overlaps a Ground-tagged collider,
 * and to false when it leaves.
 */
using UnityEngine;

public class ArcherGround : MonoBehaviour
{
  public GameObject enemy;

  private void OnTriggerStay2D(Collider2D col)
  {
    if (col.tag == "Ground")
    {
      enemy.GetComponent<ArcherCont>().OnGround = true;
    }
  }

  private void OnTriggerExit2D(Collider2D col)
  {
    if (col.tag == "Ground")
    {
      enemy.GetComponent<ArcherCont>().OnGround = false;
    }
  }
}
