/*
 * Runs the DOTween animations that move single cards between holders and sweep a holder's cards
 * off toward a player, and reports their start and end through events. PlayMove counts a card as
 * moving as soon as it is called and uncounts it when its tween completes, so onMovingCardCount
 * tells callers whether any move is still in flight. At move start the card leaves its source
 * holder, the source is realigned, and the card takes its start state. Collect sweeps reparent all
 * held cards under a temporary container, which is tweened and then destroyed. The Create methods
 * only pack parameters into the two data classes below.
 */
using DG.Tweening;

using UnityEngine;
using System.Collections.Generic;

public class CardAnimationManager : MonoBehaviour
{
    public delegate void OnPlayMoveStartEvent(Card card, CardMoveAnimationData cardMoveAnimationData);
    public delegate void OnPlayMoveCompleteEvent(Card card, CardMoveAnimationData cardMoveAnimationData);
    public event OnPlayMoveStartEvent OnPlayMoveStart;
    public event OnPlayMoveCompleteEvent OnPlayMoveComplete;

    public delegate void OnPlayCollectCompleteEvent(CardCollectAnimationData collectAnimationData);
    public event OnPlayCollectCompleteEvent OnPlayCollectComplete;

    public GameObject CardCollectAnimContainerPrefab;

    /// <summary>
    /// Set by whichever instance ran Awake last; null before any Awake has run.
    /// </summary>
    private static CardAnimationManager _instance = null;
    public static CardAnimationManager Instance { get { return _instance; } }
    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Raised in PlayMove before the delay starts and lowered in onPlayMoveComplete, so it also
    /// counts cards still waiting out their delay.
    /// </summary>
    private int _onMovingCardCount;
    public int onMovingCardCount { get { return _onMovingCardCount; } }

    #region MOVE ANIMATIONS

    public void PlayMove(Card card, CardMoveAnimationData moveAnimationData)
    {      
        _onMovingCardCount += 1;

        // The target position is taken now, not when the delay ends, so it reflects the target
        // holder's card count at call time.
        Vector3 position = moveAnimationData.TargetHolder.GetNewCardPosition(false, moveAnimationData.PlayerId);

        card.transform.DOMove(position, moveAnimationData.Duration)
            .OnStart(()=> 
            {
                onPlayMoveStart(card, moveAnimationData);
            })
            .OnComplete(()=> 
            {
                onPlayMoveComplete(card, moveAnimationData);
            })
            .SetDelay(moveAnimationData.Delay)
            .SetEase(moveAnimationData.Ease);
    }   

    /// <summary>
    /// Listeners run first, while the card is still in its source holder. Only then is the card
    /// removed and the source realigned with CardAction.Remove.
    /// </summary>
    private void onPlayMoveStart (Card card, CardMoveAnimationData moveAnimationData)
    {
        if (OnPlayMoveStart != null)
        {
            OnPlayMoveStart(card, moveAnimationData);
        }

        // Only cards going to the center holder get a random tilt between -12 and 12 degrees and
        // shrink to 0.75 scale, both over 0.2 seconds alongside the move.
        if (moveAnimationData.TargetHolder == CardHolders.Instance.Center)
        {
            Vector3 rotation = card.GetRandomRotation(-12.0f, 12.0f);
            card.transform.DOLocalRotate(rotation, 0.2f);

            card.transform.DOScale(0.75f, 0.2f);
        }

        moveAnimationData.SourceHolder.RemoveCard(card);
        moveAnimationData.SourceHolder.AlignCards(CardAction.Remove);
        // Applying StartState here means the card flips open or closed when it actually starts
        // moving, after any delay.
        card.SetState(moveAnimationData.StartState);
    }  

    private void onPlayMoveComplete(Card card, CardMoveAnimationData moveAnimationData)
    {
        _onMovingCardCount -= 1;

        if (OnPlayMoveComplete != null)
        {
            OnPlayMoveComplete(card, moveAnimationData);
        }
    }

    #endregion

    #region COLLECT ANIMATIONS

    public void PlayCollect(CardCollectAnimationData collectAnimationData)
    {
        PlayCollectAnimation(collectAnimationData);
    }

    /// <summary>
    /// Targets are world positions by player number: One (0, -12), Two (8, 0), Three (0, 12), Four
    /// (-8, 0). Any other id leaves Vector3.zero.
    /// </summary>
    private void PlayCollectAnimation(CardCollectAnimationData collectAnimationData)
    {
        Vector3 position = Vector3.zero;

        if (collectAnimationData.PlayerId == PlayerId.One.ToInt())
        {
            position = new Vector3(0, -12, 0);
        }
        else if(collectAnimationData.PlayerId == PlayerId.Two.ToInt())
        {
            position = new Vector3(8, 0, 0);
        }
        else if (collectAnimationData.PlayerId == PlayerId.Three.ToInt())
        {
            position = new Vector3(0, 12, 0);
        }
        else if (collectAnimationData.PlayerId == PlayerId.Four.ToInt())
        {
            position = new Vector3(-8, 0, 0);
        }

        // The container is parented to the holder and takes every held card as a child, so one
        // tween moves the whole pile.
        GameObject cardAnimContainer = Instantiate<GameObject>(CardCollectAnimContainerPrefab);
        cardAnimContainer.transform.SetParent(collectAnimationData.Holder.transform);

        foreach (Card card in collectAnimationData.Holder.Cards)
        {
            card.transform.SetParent(cardAnimContainer.transform);
        }

        // Player One hears the CollectYou sound; every other player hears CollectOpponent.
        if(collectAnimationData.PlayerId == PlayerId.One.ToInt())
        {
            SoundManager.Instance.Play(SoundName.CollectYou.ToString(), 0.15f);
        }
        else
        {
            SoundManager.Instance.Play(SoundName.CollectOpponent.ToString(), 0.15f);
        }

        // The sweep waits 0.15 seconds, then moves for 0.2 seconds with OutQuint easing.
        cardAnimContainer.transform.DOMove(position, 0.2f)
            .SetDelay(0.15f)
            .OnComplete(()=> 
            {
                OnPlayCollectAnimationComplete(cardAnimContainer, collectAnimationData);
            })
            .SetEase(Ease.OutQuint);
    }

    /// <summary>
    /// Destroying the container also destroys the cards that were reparented into it. The holder's
    /// Cards list is not changed here.
    /// </summary>
    private void OnPlayCollectAnimationComplete(GameObject cardAnimContainer, CardCollectAnimationData collectAnimationData)
    {
        Destroy(cardAnimContainer);

        if (OnPlayCollectComplete != null)
        {
            OnPlayCollectComplete(collectAnimationData);
        }
    }

    #endregion

    /// <summary>
    /// Copies each argument into a new CardMoveAnimationData; the ease defaults to OutQuint and
    /// both callbacks default to null.
    /// </summary>
    public CardMoveAnimationData CreateMoveAnimationData(PlayerId playerId, CardHolder sourceHolder, CardHolder targetHolder, CardState startState, CardState endState, float delay, float duration,  OnPlayCardMoveDelegate onPlayMoveStartCallback = null, OnPlayCardMoveDelegate onPlayMoveCompleteCallback = null, Ease ease = Ease.OutQuint)
    {
        CardMoveAnimationData moveAnimationData = new CardMoveAnimationData();
        moveAnimationData.PlayerId = playerId;
        moveAnimationData.SourceHolder = sourceHolder;
        moveAnimationData.TargetHolder = targetHolder;
        moveAnimationData.StartState = startState;
        moveAnimationData.EndState = endState;
        moveAnimationData.Delay = delay;
        moveAnimationData.Duration = duration;
        moveAnimationData.OnStartCallBack = onPlayMoveStartCallback;
        moveAnimationData.OnCompleteCallback = onPlayMoveCompleteCallback;
        moveAnimationData.Ease = ease;
        return moveAnimationData;
    }

    /// <summary>
    /// Packs a collect request. PlayerId is the integer form, which PlayCollectAnimation compares
    /// against PlayerId values through ToInt().
    /// </summary>
    public CardCollectAnimationData CreateCollectAnimationData(CardHolder holder, int playerId, ScoreIncreseType scoreIncreaseType, OnPlayCardCollectDelegate onPlayCollectCompleteCallback = null)
    {
        CardCollectAnimationData collectAnimationData = new CardCollectAnimationData();
        collectAnimationData.Holder = holder;
        collectAnimationData.PlayerId = playerId;
        collectAnimationData.ScoreIncreaseType = scoreIncreaseType;
        collectAnimationData.OnCompleteCallback = onPlayCollectCompleteCallback;
        return collectAnimationData;
    }
}

public class CardCollectAnimationData
{
    public CardHolder Holder;
    public int PlayerId;
    public ScoreIncreseType ScoreIncreaseType;
    public OnPlayCardCollectDelegate OnCompleteCallback;
}

/// <summary>
/// Describes one card move: from SourceHolder to the position TargetHolder returns for PlayerId,
/// starting after Delay seconds and lasting Duration seconds with Ease, with StartState applied
/// when the move begins.
/// </summary>
public class CardMoveAnimationData
{
    public PlayerId PlayerId;
    public CardHolder SourceHolder;
    public CardHolder TargetHolder;
    public CardState StartState;
    public CardState EndState;
    public float Delay;
    public float Duration;
    public Ease Ease;
    public OnPlayCardMoveDelegate OnStartCallBack;
    public OnPlayCardMoveDelegate OnCompleteCallback;   
}
