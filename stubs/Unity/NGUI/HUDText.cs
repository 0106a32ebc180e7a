// Stand-in for the HUD Text add-on of NGUI: the floating texts are drawn by a renderer, so
// here they show nothing.
using UnityEngine;

public class HUDText : MonoBehaviour
{
    public int fontSize = 20;

    public void Add(object obj, Color c, float stayDuration) { }
}
