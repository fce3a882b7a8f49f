// Stand-in for the 2DxFX plug-in's jelly effect: a shader that wobbles a sprite. Nothing is drawn
// here, so it only holds its switch and speed.
using UnityEngine;

public class _2dxFX_Jelly : MonoBehaviour
{
    public float Speed = 1f;
}
