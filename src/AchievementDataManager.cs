using System.Linq;
using UnityEngine;
using valvador.data;
using valvador.data.managers;
using valvador.data.providers;

/// <summary>
/// The ranks, from init_achievement, and their reports to the social platform.
/// </summary>
public class AchievementDataManager : NDataManager
{
    #region Fields

    public NDataCollection<AchievementData> DataCollection;

    #endregion

    #region Custom Functions

    /// <summary>
    /// Null when no rank has this order.
    /// </summary>
    public AchievementData GetAchievementDataByOrder(int order)
    {
        return DataCollection.DataList.Find(x => x.Order == order);
    }

    /// <summary>
    /// The rank whose range holds the value, from its MinValue up to but not including its MaxValue;
    /// null past the last rank.
    /// </summary>
    public AchievementData GetAchievementDataByValue(int value)
    {
        return DataCollection.DataList.Find(x => x.MinValue <= value && value < x.MaxValue);
    }

    /// <summary>
    /// True when the rank is not yet completed and the new total has reached its MaxValue.
    /// </summary>
    public bool AllowComplete(AchievementData achievementData, int newTotalScore)
    {
        return !achievementData.IsCompleted && newTotalScore >= achievementData.MaxValue;
    }

    public void ReportAchievementToSocial(string id, double progress)
    {
        Social.ReportProgress(id, progress, success =>
        {
            Debug.Log("ReportAchievementToSocial: " + id + " " + (success ? "SUCCESS" : "FAIL"));
        });
    }

    /// <summary>
    /// After sign-in, reports every rank that the saved total has passed.
    /// </summary>
    public void ReportAchievementToSocialInit()
    {
        int totalScore = DataManagers.Instance.ScoreDataManager.GetTotalScore();

        foreach (var data in DataCollection.DataList.OrderBy(x => x.Order))
        {
            if (data.MaxValue <= totalScore)
            {
                data.IsCompleted = true;
                ReportAchievementToSocial(data.Guid_Andorid, 100);
            }
        }
    }

    #endregion

    #region DataManager Overrides

    protected override void OnLoad()
    {
        DataCollection = NXmlDataProvider.LoadFromResource<NDataCollection<AchievementData>>("data/xml/init/init_achievement");
    }

    protected override void OnReset()
    {
        OnLoad();
    }

    #endregion
}
