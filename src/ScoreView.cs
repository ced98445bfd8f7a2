using UnityEngine.UI;
using valvador.ui.view;

/// <summary>
/// A seat's bid or tricks line and its total score.
/// </summary>
public class ScoreView : NView
{
    public Text TxtTurnScore;
    public Text TxtTotalScore;

    public BoardViewInfoState InfoState = BoardViewInfoState.Init;

    /// <summary>
    /// Init shows no bid, Bid shows the bid (PASS for a pass) and Game shows tricks against the bid.
    /// </summary>
    public void SetTurnScore(int turnScore, Bid bid)
    {
        switch (InfoState)
        {
            case BoardViewInfoState.Bid:
                TxtTurnScore.text = bid == Bid.PASS ? TranslationManager.Instance.GetText("btn_pass") : ((int)bid).ToString();
                break;

            case BoardViewInfoState.Game:
                TxtTurnScore.text = turnScore + "/" + (int)bid;
                break;

            default:
                TxtTurnScore.text = "";
                break;
        }
    }

    public void SetTotalScore(int totalScore)
    {
        TxtTotalScore.text = totalScore.ToString();
    }
}
