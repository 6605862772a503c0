using UnityEngine;

/// <summary>
/// Various flags to specify a tile's attributes.
/// Can be combined to allow multiple flags to be applied to a tile.
/// </summary>
[System.Flags]
public enum tk2dTileFlags
{
    None = 0,  // Use this to clear all other flags

    /// <summary>
    /// Flags use bits 24 to 26. For example, FlipX | Rot90 is 0x5000000.
    /// </summary>
    FlipX = 1 << 24, // The tile is flipped in the X direction (within XZ or XY planes depending on above)
    FlipY = 1 << 25, // The tile is flipped in the Y axis (XY plane) or Z axis (XZ plane)
    Rot90 = 1 << 26, // The tile is rotated 90 degrees around at the center of the tile
}
