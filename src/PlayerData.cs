/*
 * Player entry from XML. AvatarData is left out of XML and filled by PlayerDataManager.
 */
using System;

public class PlayerData
{
    public int Id;
    public int Type;
    public int AvatarId;
    public int Score;
    public PlayerScoreVM ScoreVm;
    
    [System.Xml.Serialization.XmlIgnore]
    public AvatarData AvatarData;
}
