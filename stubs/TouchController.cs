// Replacement of the touch joystick asset, written from the game's calls: GetAxis is the offset of the
// pointer held on the joystick from its centre, over a radius of 50, clamped to -1..1; 0 when not held.
using System;
using UnityEngine;

public class TouchController : MonoBehaviour
{
    bool held;

    /// <summary>The host's pointer going down on the joystick (true) or up (false).</summary>
    public void Hold(bool down) => held = down;

    public float GetAxis(string axis)
    {
        if (!held) return 0;
        var offset = Input.mousePosition - transform.position;
        return Math.Clamp((axis == "Horizontal" ? offset.x : offset.y) / 50f, -1f, 1f);
    }
}
