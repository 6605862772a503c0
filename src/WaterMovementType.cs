/*
 * Lists water movement modes: directional, island, flowmap or still.
 */
using UnityEngine;

public enum WaterMovementType
{
    directional,
    island,
    flowmap,
    still,
}
