/// <summary>
/// One rank from init_achievement. The rank is reached when the total score gets to MaxValue; its
/// range starts at MinValue, where the previous rank's ends.
/// </summary>
public class AchievementData
{
    public int Id;
    public int Order;
    public string Name;
    public int MinValue;
    public int MaxValue;
    public string Guid_Andorid;

    /// <summary>
    /// Set once the rank is reported in this run; never written to a file.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public bool IsCompleted;
}
