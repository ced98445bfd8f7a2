/*
 * Picks difficulty settings for two game modes, Batak and Ihale, by weighted random choice. OnLoad
 * builds one fixed best entry, then one five-entry list per mode, caching the total Ratio of each
 * list. A getter either returns the best entry or rolls a number below that total. It then walks
 * cumulative Ratio sums from the first entry until the roll falls under one. The two lists hold
 * the same values but are separate objects, so editing one leaves the other alone. OnLoad must run
 * before either getter.
 */
using System;
using System.Collections.Generic;
using valvador.data;
using valvador.data.managers;
using valvador.data.providers;
using UnityEngine;

public class DifficultyDataManager : NDataManager
{
    #region Fields

    /// <summary>
    /// Rebuilt on every OnLoad. Entry order matters, since selection reaches entries 0 through 4 by
    /// position.
    /// </summary>
    public List<DifficultyData> BatakDataList;
    /// <summary>
    /// Sum of every Ratio in BatakDataList, set in CreateBatakDataList. The random roll is always
    /// taken below it.
    /// </summary>
    private int _batakTotalRatio;
    public List<DifficultyData> IhaleDataList;
    /// <summary>
    /// Same role as _batakTotalRatio, for IhaleDataList.
    /// </summary>
    private int _ihaleTotalRatio;
    private DifficultyData _bestDifficultyData;

    #endregion
    
    #region Properties

    /// <summary>
    /// Gets the best difficulty data.
    /// </summary>
    public DifficultyData BestDifficultyData { get { return _bestDifficultyData; } }
    
    #endregion
    
    #region DataManager Overrides

    protected override void OnLoad()
    {
        // Built before the lists. It is returned unchanged whenever the caller asks for the best
        // setting, which skips the random roll.
        _bestDifficultyData = new DifficultyData(Difficulty.BEST.ToInt(), 4, 2, 100);
        CreateBatakDataList();
        CreateIhaleDataList();
    }

    #endregion
    
    #region Batak Custom Functions

    /// <summary>
    /// Gets the batak difficulty data.
    /// </summary>
    public DifficultyData GetBatakDifficultyData(bool isBestSelected)
    {
        if (isBestSelected)
        {
            return _bestDifficultyData;
        }

        // Range with int arguments excludes its upper bound, so the roll runs from 0 to total
        // minus 1. For ratios 35, 25, 20, 15 and 10 the total is 105 and the cut points are 35,
        // 60, 80, 95 and 105. A roll of 70 fails the first two tests and picks entry 2.
        var random = UnityEngine.Random.Range(0, _batakTotalRatio);
        // Returned only if no branch matches. With the list as built, the last cut point equals
        // the total, so every roll matches one branch.
        var difficultyData = new DifficultyData();
        if (random < GetTotalRatioFor(0, BatakDataList))
        {
            difficultyData = BatakDataList[0];
        }
        else if (random < GetTotalRatioFor(1, BatakDataList))
        {
            difficultyData = BatakDataList[1];
        }
        else if (random < GetTotalRatioFor(2, BatakDataList))
        {
            difficultyData = BatakDataList[2];
        }
        else if (random < GetTotalRatioFor(3, BatakDataList))
        {
            difficultyData = BatakDataList[3];
        }
        else if (random < GetTotalRatioFor(4, BatakDataList))
        {
            difficultyData = BatakDataList[4];
        }
        
        return difficultyData;
    }
    
    /// <summary>
    /// Creates the batak data list.
    /// </summary>
    private void CreateBatakDataList()
    {
        BatakDataList =  new List<DifficultyData>();
        var lvl1 = new DifficultyData(Difficulty.LEVEL_1.ToInt(), 1, 2, 35);
        var lvl2 = new DifficultyData(Difficulty.LEVEL_2.ToInt(), 2, 4, 25);
        var lvl3 = new DifficultyData(Difficulty.LEVEL_3.ToInt(), 0, 2, 20);
        var lvl4 = new DifficultyData(Difficulty.LEVEL_4.ToInt(), 0, 0, 15);
        var lvl5 = new DifficultyData(Difficulty.LEVEL_5.ToInt(), 3, 1, 10);
        
        // The total comes from the same five entries added below, so it equals the cut point
        // GetTotalRatioFor gives for index 4.
        _batakTotalRatio = lvl1.Ratio + lvl2.Ratio + lvl3.Ratio + lvl4.Ratio + lvl5.Ratio;
        
        // The add order fixes the index each level has in GetBatakDifficultyData.
        BatakDataList.Add(lvl1);
        BatakDataList.Add(lvl2);
        BatakDataList.Add(lvl3);
        BatakDataList.Add(lvl4);
        BatakDataList.Add(lvl5);
    }
    
    #endregion
    
    #region Ihale Custom Functions

    /// <summary>
    /// Gets the ihale difficulty data.
    /// </summary>
    public DifficultyData GetIhaleDifficultyData(bool isBestSelected)
    {
        if (isBestSelected)
        {
            return _bestDifficultyData;
        }

        // Same weighted roll as the Batak getter, over IhaleDataList and its own total.
        var random = UnityEngine.Random.Range(0, _ihaleTotalRatio);
        var difficultyData = new DifficultyData();
        if (random < GetTotalRatioFor(0, IhaleDataList))
        {
            difficultyData = IhaleDataList[0];
        }
        else if (random < GetTotalRatioFor(1, IhaleDataList))
        {
            difficultyData = IhaleDataList[1];
        }
        else if (random < GetTotalRatioFor(2, IhaleDataList))
        {
            difficultyData = IhaleDataList[2];
        }
        else if (random < GetTotalRatioFor(3, IhaleDataList))
        {
            difficultyData = IhaleDataList[3];
        }
        else if (random < GetTotalRatioFor(4, IhaleDataList))
        {
            difficultyData = IhaleDataList[4];
        }
        
        return difficultyData;
    }

    /// <summary>
    /// Creates the ihale data list.
    /// </summary>
    private void CreateIhaleDataList()
    {
        IhaleDataList =  new List<DifficultyData>();
        var lvl1 = new DifficultyData(Difficulty.LEVEL_1.ToInt(), 1, 2, 35);
        var lvl2 = new DifficultyData(Difficulty.LEVEL_2.ToInt(), 2, 4, 25);
        var lvl3 = new DifficultyData(Difficulty.LEVEL_3.ToInt(), 0, 2, 20);
        var lvl4 = new DifficultyData(Difficulty.LEVEL_4.ToInt(), 0, 0, 15);
        var lvl5 = new DifficultyData(Difficulty.LEVEL_5.ToInt(), 3, 1, 10);
        
        // Must equal the sum of the five entries added below, or some rolls would miss every
        // branch.
        _ihaleTotalRatio = lvl1.Ratio + lvl2.Ratio + lvl3.Ratio + lvl4.Ratio + lvl5.Ratio;
        
        IhaleDataList.Add(lvl1);
        IhaleDataList.Add(lvl2);
        IhaleDataList.Add(lvl3);
        IhaleDataList.Add(lvl4);
        IhaleDataList.Add(lvl5);
    }
    
    #endregion
    
    #region Helper Functions

    /// <summary>
    /// Gets the total ratio for.
    /// </summary>
    private int GetTotalRatioFor(int index, List<DifficultyData> difficultyList)
    {
        // Sums Ratio from index down to 0 inclusive, giving the cumulative cut point for that
        // entry; index 2 yields r0 + r1 + r2. An index past the end of the list throws
        // ArgumentOutOfRangeException.
        var total = 0;
        for (var i = index; i >= 0; i--)
        {
            total += difficultyList[i].Ratio;
        }

        return total;
    }

    #endregion
}
