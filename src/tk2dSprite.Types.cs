using System;
using UnityEngine;

/// <summary>
/// Flags used with Tile.
/// </summary>
[Flags]
public enum tk2dTileFlags
{
    /// <summary>
    /// The flags sit in bits 24 to 26, so values below 0x01000000 never overlap them.
    /// </summary>
    None = 0,
    FlipX = 0x01000000,
    FlipY = 0x02000000,
    Rot90 = 0x04000000,
}
