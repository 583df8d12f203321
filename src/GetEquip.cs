/*
 * Holds a reference to an item-script object and an integer Number.
 */
using UnityEngine;

public class GetEquip : MonoBehaviour
{
    public GameObject itemScript;
    public int Number;
}
