/*
 * Card move and collect animation callbacks, and GameStep phases Init to End plus PlayAI at 8.
 */
using UnityEngine;

public delegate void OnPlayCardMoveDelegate(Card card, CardMoveAnimationData animationData);
public delegate void OnPlayCardCollectDelegate(CardCollectAnimationData animationData);

public enum GameStep
{
    Init = 1,
    Start = 2,
    RoundStart = 3,
    TurnStart = 4,
    TurnEnd = 5,
    RoundEnd = 6,
    End = 7,
    PlayAI = 8,
}
