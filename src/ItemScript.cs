using UnityEngine;

public class ItemScript : MonoBehaviour
{
    public int number;
}
