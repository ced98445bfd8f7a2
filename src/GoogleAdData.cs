/// <summary>
/// Holds one flag, set at construction, for whether a reward may be given.
/// </summary>
public class GoogleAdData
{
    public bool AllowGiveReward;

    public GoogleAdData(bool allowGiveReward)
    {
        AllowGiveReward = allowGiveReward;
    }
}
