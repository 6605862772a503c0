/*
 * One level's settings, read from XML attributes, with its Enemy elements forming the enemies
 * array. The episode and level pair identifies it, missionType picks the mode, PABEscapeCount
 * feeds the HUD escape count, and xp is credited when the level is completed.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class LevelData
{
    public enum MissionType
    {
        StandAndDeliver, PointAtoB
    }

    [XmlAttribute] public int episode;
    [XmlAttribute] public int level;
    [XmlAttribute] public MissionType missionType;
    [XmlAttribute] public int SADLevelPosition;
    [XmlAttribute] public int PABLevelPosition;
    [XmlAttribute] public float levelTime;
    [XmlAttribute] public float startDelay;
    [XmlAttribute] public int PABEscapeCount;
    [XmlAttribute] public int xp;

    // One entry per enemy type id: 0 soldier, 1 commando, 2 HUMV, 3 copter, 4 tank.
    [XmlElement("Enemy")] public EnemyData[] enemies;
}
