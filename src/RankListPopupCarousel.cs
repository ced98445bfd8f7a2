/*
 * Builds one carousel item per achievement, sorted by Order. SetData stores and sorts the list,
 * and Init then creates the items through AddItem. Each item gets a state from the player's total
 * score: Locked below the achievement's MaxValue, Selected when it is the current achievement, and
 * Normal otherwise.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using valvador.assets;
using valvador.ui.controls.carousel;

public class RankListPopupCarousel : NCarousel
{
    public RankListPopup RankListPopup;

    List<AchievementData> _dataList;

    protected override void OnSetData(object data)
    {
        base.OnSetData(data);
        _dataList = data as List<AchievementData>;
        // OrderBy is a stable sort, so achievements with equal Order keep their incoming order.
        _dataList = _dataList.OrderBy(x => x.Order).ToList();
    }

    protected override void OnInit()
    {
        base.OnInit();
        CreateItemList<List<AchievementData>, AchievementData>(_dataList);
    }

    protected override void AddItem<D>(D data)
    {
        var rankListItem = Instantiate(ItemPrefab) as RankListPopupCarouselItem;
        rankListItem.transform.SetParent(ItemContainer.transform, false);
        rankListItem.SetData(data as AchievementData);

        var state = RankListPopupCarouselItemState.Normal;
        var totalScoreValue = DataManagers.Instance.ScoreDataManager.GetTotalScore();
        var achievement = AchievementHelper.GetCurrentAchievementData();
        // Example: a total score of 900 against a MaxValue of 1000 gives Locked. The locked check
        // comes first, so the current achievement shows as Selected only once the score reaches
        // its MaxValue.
        if (totalScoreValue < rankListItem.AchievementData.MaxValue)
        {
            state = RankListPopupCarouselItemState.Locked;
        }
        else if (achievement.Id == rankListItem.AchievementData.Id)
        {
            state = RankListPopupCarouselItemState.Selected;
        }

        rankListItem.SetState(state);
        _itemList.Add(rankListItem);
    }

    protected override void RemoveItem<T>(T item)
    {

    }

    /// <summary>
    /// Linear search by Id. Returns null when no item matches.
    /// </summary>
    public RankListPopupCarouselItem GetItem(AchievementData data)
    {
        foreach (RankListPopupCarouselItem rankListItem in ItemList)
        {
            if (rankListItem.AchievementData.Id == data.Id)
            {
                return rankListItem;
            }
        }

        return null;
    }

}
