using UnityEngine;

public class PlotObject : MonoBehaviour
{
    public bool isTrue;
}
