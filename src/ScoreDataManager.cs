/*
 * Tracks the total score on top of the inherited score store and links saved score records to
 * their static definitions. The total is one score entry keyed by ScoreType.TotalScore, read and
 * raised through the base GetScore and IncreaseScore. It can push that total to a leaderboard
 * through Unity's Social API and fetch that leaderboard's entries, which are only logged. Both
 * calls finish asynchronously, in their callbacks.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Linq;
using valvador.data;
using valvador.data.managers;
using valvador.data.managers.score;
using valvador.data.providers;

public class ScoreDataManager : NScoreDataManager
{
    #region Custom Functions

    /// <summary>
    /// Increases the total score.
    /// </summary>
    public void IncreaseTotalScore(int value)
    {
        IncreaseScore(ScoreType.TotalScore.ToInt(), value);
    }

    /// <summary>
    /// Gets the total score.
    /// </summary>
    public int GetTotalScore()
    {
        return GetScore(ScoreType.TotalScore.ToInt());
    }

    /// <summary>
    /// Reports the score to social.
    /// </summary>
    public void ReportScoreToSocial()
    {
        var value = GetTotalScore();
        // The value is read once before the call, so later increases are not part of this report.
        // Success is logged as a warning and failure as an error.
        Social.ReportScore(value, GPGSIds.leaderboard_score, success =>
        {
            if (success)
            {
                Debug.LogWarning("ReportScoreToSocial: SUCCESS");
            }
            else
            {
                Debug.LogError("ReportScoreToSocial: FAIL!");
            }
        });
    }

    /// <summary>
    /// Loads the score from social.
    /// </summary>
    public void LoadScoreFromSocial()
    {
        var leaderboard = Social.CreateLeaderboard();
        leaderboard.id = GPGSIds.leaderboard_score;
        // Results arrive in the callback. Scores are only logged, not stored, and the result flag
        // is not checked.
        leaderboard.LoadScores(result =>
        {
            Debug.Log("LoadScoreFromSocial: Lenght:" + leaderboard.scores.Length);
            foreach (var score in leaderboard.scores)
            {
                Debug.Log("ID:" + score.leaderboardID + " - Value:" + score.value);
            }
        });
    }

    #endregion
    
    #region DataManager Overrides

    protected override void OnLoad()
    {
        DataCollection = NXmlDataProvider.LoadFromResource<NDataCollection<NScoreData>>("data/xml/init/init_score");
        UserDataCollection = NXmlDataProvider.LoadFromPersistent<NUserDataCollection<NUserScoreData>>("user_score");
        
        // Null means no saved scores yet, so Reset brings in the bundled defaults.
        if (UserDataCollection == null)
        {
            Reset();
        }
        
        InjectData();
    }
    
    protected override void OnSave()
    {
        NXmlDataProvider.Save("user_score", UserDataCollection);
    }

    protected override void OnReset()
    {
        UserDataCollection = NXmlDataProvider.LoadFromResource<NUserDataCollection<NUserScoreData>>("data/xml/user/user_score");
        InjectData();
    }

    #endregion

    #region Helper Functions

    private void InjectData()
    {
        foreach (var userScoreData in UserDataCollection.DataList)
        {
            // Links by Type. A saved record with no matching static Type gets null.
            userScoreData.ScoreData = DataCollection.DataList.Find(x => x.Type == userScoreData.Type);
        }
    }
    
    #endregion
}
