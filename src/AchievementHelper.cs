/*
 * Answers achievement-tier lookups from the achievement data manager: the current tier from the
 * total score, the neighbours at Order plus or minus one, and the lowest and highest Order. Each
 * call re-reads and re-sorts the data list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class AchievementHelper
{
    // Order by current total score
    public static AchievementData GetCurrentAchievementData()
    {
        int totalScore = DataManagers.Instance.ScoreDataManager.GetTotalScore();

        List<AchievementData> achievementDataList = DataManagers.Instance.AchievementDataManager.DataCollection.DataList.OrderByDescending(x => x.Order).ToList();
        // In descending Order, Find returns the first tier whose MaxValue the score reaches, or
        // null if none does; with MaxValues 30, 60, 100 at Orders 1 to 3 and a score of 70, Order
        // 2 is returned.
        AchievementData currentAchievementData = achievementDataList.Find(x => x.MaxValue <= totalScore);

        return currentAchievementData;
    }

    // Order by order
    public static AchievementData GetNextAchievementData(int currentOrder)
    {
        AchievementData nextAchievementData = DataManagers.Instance.AchievementDataManager.GetAchievementDataByOrder(currentOrder + 1);

        return nextAchievementData;
    }

    public static AchievementData GetPrevAchievementData(int currentOrder)
    {
        AchievementData prevAchievementData = DataManagers.Instance.AchievementDataManager.GetAchievementDataByOrder(currentOrder - 1);

        return prevAchievementData;
    }

    public static AchievementData GetFirstAchievementData()
    {
        List<AchievementData> achievementDataList = DataManagers.Instance.AchievementDataManager.DataCollection.DataList.OrderBy(x => x.Order).ToList();
        // Index 0 throws on an empty list.
        return achievementDataList[0];
    }

    public static AchievementData GetLastAchievementData()
    {
        List<AchievementData> achievementDataList = DataManagers.Instance.AchievementDataManager.DataCollection.DataList.OrderByDescending(x => x.Order).ToList();
        return achievementDataList[0];
    }
}
