/// <summary>
/// Groups a Bid with turn, turn-total and overall score values. XmlSerializer needs the empty
/// constructor to create it, since PlayerData's ScoreVm field is serialized.
/// </summary>
public class PlayerScoreVM
{
    #region Fields

    public Bid Bid;
    public int TurnScore;
    public int TurnScoreTotal;
    public int TotalScore;
    
    #endregion

    #region Constructors
    
    public PlayerScoreVM(){}
    
    public PlayerScoreVM(Bid bid, int turnScore, int turnScoreTotal, int totalScore)
    {
        Bid = bid;
        TurnScore = turnScore;
        TurnScoreTotal = turnScoreTotal;
        TotalScore = totalScore;
    }
    
    #endregion
}
