/*
 * Serialised holder for the parent objects of the soldier, tank and copter spawn points.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelPositionData
{
    public GameObject SoldierSpawnPointParent;
    public GameObject TankSpawnPointParent;
    public GameObject CopterSpawnPointParent;
}
