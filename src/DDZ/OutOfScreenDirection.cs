/*
 * Bit flags for the screen edges a rectangle passes. Corner values are ORs of the edge bits, so
 * TopLeft is 1 | 4 = 5.
 */
using System;
using UnityEngine;

namespace DDZ
{
    [Flags]
    public enum OutOfScreenDirection
    {
        None = 0,

        Top = 1 << 0,
        Bottom = 1 << 1,

        Left = 1 << 2,
        Right = 1 << 3,
    
        TopLeft = 1 << 0 | 1 << 2,
        TopRight = 1 << 0 | 1 << 3,
        BottomLeft = 1 << 1 | 1 << 2,
        BottomRight = 1 << 1 | 1 << 3,
    }
}
