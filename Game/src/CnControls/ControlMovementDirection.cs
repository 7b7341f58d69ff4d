/*
 * Flags enum in which Both sets both bits, giving value 3.
 */
using UnityEngine;
using System;

namespace CnControls
{
    [Flags]
    public enum ControlMovementDirection
    {
        Horizontal = 1,
        Vertical = 2,
        Both = Horizontal | Vertical,
    }
}
