/*
 * Per-type enemy settings, read from the XML attributes of a level's Enemy element.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class EnemyData
{
    [XmlAttribute] public int type;
    [XmlAttribute] public int count;
    [XmlAttribute] public int health;
    [XmlAttribute] public float speed;
}
