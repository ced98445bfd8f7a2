/*
 * Lays out the player's hand of cards at fixed slots and animates each card into its slot. On
 * start, the holder reads the vertical position of CenterPoint and builds a table of precomputed
 * positions and tilts for every hand size from 1 to 13. The table is filled only for PlayerId.One.
 * When the base holder asks for alignment, the cards are sorted by type and then by value. Each
 * card is then tweened with DOTween into the slot at the same index, and its sprites get
 * increasing sorting orders so that later cards draw on top.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Card holder that overrides the start and align hooks of CardHolder to place its cards in a fan
/// of one or two rows.
/// </summary>
public class PlayerCardHolder : CardHolder
{
    /// <summary>
    /// Selects the layout. Slots are built and cards are moved only when this equals PlayerId.One;
    /// for any other value both the table and the alignment do nothing.
    /// </summary>
    public PlayerId PlayerId;
    /// <summary>
    /// Only this object's world Y is used, and only once, in OnStart. Every slot's Y is an offset
    /// from it, while slot X values are absolute world coordinates.
    /// </summary>
    public GameObject CenterPoint;

    /// <summary>
    /// World Y of CenterPoint, captured at start. Moving CenterPoint afterwards does not move the
    /// slots, because their positions are already built from this value.
    /// </summary>
    private float _centerY;
    /// <summary>
    /// Maps a hand size to its slot list. The list under key n holds exactly n entries, and entry i
    /// is the target for the i-th card after sorting. It stays empty unless PlayerId is One and is
    /// null until OnStart runs.
    /// </summary>
    private Dictionary<int, List<CardTransform>> _cardTransormDic;

    #region Lifecycle methods
    /// <summary>
    /// Runs base start logic first, then captures the center and builds the table. Alignment before
    /// this point would dereference a null dictionary.
    /// </summary>
    protected override void OnStart()
    {
        base.OnStart();
        // Must be assigned before InitCardTransformDic, because every slot position bakes in this
        // value when it is built.
        _centerY = CenterPoint.transform.position.y;
        // Builds the slot table after base.OnStart has returned, so any alignment the base start
        // performs happens before the table exists.
        InitCardTransformDic();
    }
    #endregion

    #region Private methods
    /// <summary>
    /// Recreates the table from scratch on each call, so calling it again does not hit
    /// duplicate-key errors from Dictionary.Add. Hands larger than 13 have no entry.
    /// </summary>
    private void InitCardTransformDic()
    {
        // A fresh dictionary replaces any earlier one, discarding its lists.
        _cardTransormDic = new Dictionary<int, List<CardTransform>>();

        // Only player One gets slots. Other players end with an empty table, which is harmless
        // because OnAlignCards checks the same condition before reading it.
        if (PlayerId == PlayerId.One)
        {
            // The single-card slot sits at X 0, slightly above the center, with no tilt.
            var _1 = new List<CardTransform>();

            var _1_1 = new CardTransform(new Vector3(0, _centerY + 0.09f, -1f),
                Quaternion.Euler(Vector3.zero));

            _1.Add(_1_1);

            _cardTransormDic.Add(1, _1);

            //2枚
            var _2 = new List<CardTransform>();

            // Two cards lean toward each other by 10 degrees. Slot Z runs -1, -2, … in list order
            // throughout the table, so each later slot is given a smaller Z than the one before.
            var _2_1 = new CardTransform(new Vector3(-0.92f, _centerY, -1f),
                Quaternion.Euler(0, 0, 10));
            var _2_2 = new CardTransform(new Vector3(0.96f, _centerY + 0.1f, -2f),
                Quaternion.Euler(0, 0, -10));

            _2.Add(_2_1);
            _2.Add(_2_2);

            _cardTransormDic.Add(2, _2);

            //3枚
            var _3 = new List<CardTransform>();

            // Three cards form a shallow arc whose outer cards dip 0.32 below center. For example,
            // with _centerY = 2 the slots are (-2.5, 1.68, -1) at +10°, (0, 2.01, -2) at 0°, and
            // (2.5, 1.68, -3) at -10°.
            var _3_1 = new CardTransform(new Vector3(-2.5f, _centerY - 0.32f, -1f),
                Quaternion.Euler(0, 0, 10));
            var _3_2 = new CardTransform(new Vector3(0, _centerY + 0.01f, -2f),
                Quaternion.Euler(Vector3.zero));
            var _3_3 = new CardTransform(new Vector3(2.5f, _centerY - 0.32f, -3f),
                Quaternion.Euler(0, 0, -10));

            _3.Add(_3_1);
            _3.Add(_3_2);
            _3.Add(_3_3);

            _cardTransormDic.Add(3, _3);

            //4枚
            var _4 = new List<CardTransform>();

            // Four cards fan from +15° to -15° in 7.5° steps. The inner pair is raised 0.25 above
            // center, and the outer pair sits lower.
            var _4_1 = new CardTransform(new Vector3(-3f, _centerY - 0.18f, -1f),
                Quaternion.Euler(0, 0, 15));
            var _4_2 = new CardTransform(new Vector3(-1.12f, _centerY + 0.25f, -2f),
                Quaternion.Euler(0, 0, 7.5f));
            var _4_3 = new CardTransform(new Vector3(1.12f, _centerY + 0.25f, -3f),
                Quaternion.Euler(0, 0, -7.5f));
            var _4_4 = new CardTransform(new Vector3(3f, _centerY + -0.31f, -4f),
                Quaternion.Euler(0, 0, -15));

            _4.Add(_4_1);
            _4.Add(_4_2);
            _4.Add(_4_3);
            _4.Add(_4_4);

            _cardTransormDic.Add(4, _4);

            //5枚
            var _5 = new List<CardTransform>();

            // From five cards on, the hand splits into two rows. The first entries form an upper
            // row above center, and the rest form a lower row roughly 1.7 to 2 below it. Here the
            // split is 2 on top and 3 below.
            var _5_1 = new CardTransform(new Vector3(-1.35f, _centerY + 0.65f, -1f),
                Quaternion.Euler(0, 0, 10));
            var _5_2 = new CardTransform(new Vector3(1.35f, _centerY + 0.65f, -2f),
                Quaternion.Euler(0, 0, -10));
            var _5_3 = new CardTransform(new Vector3(-2.5f, _centerY - 2, -3f),
                Quaternion.Euler(0, 0, 10));
            var _5_4 = new CardTransform(new Vector3(0, _centerY - 1.7f, -4f),
                Quaternion.Euler(0, 0, 0));
            var _5_5 = new CardTransform(new Vector3(2.5f, _centerY - 2, -5f),
                Quaternion.Euler(0, 0, -10));

            _5.Add(_5_1);
            _5.Add(_5_2);
            _5.Add(_5_3);
            _5.Add(_5_4);
            _5.Add(_5_5);

            _cardTransormDic.Add(5, _5);

            //6枚
            var _6 = new List<CardTransform>();

            // Six cards: 3 in the upper row and 3 in the lower row, each row fanning +10°, 0°,
            // -10°.
            var _6_1 = new CardTransform(new Vector3(-2.35f, _centerY + 0.63f, -1f),
                Quaternion.Euler(0, 0, 10));
            var _6_2 = new CardTransform(new Vector3(0, _centerY + 0.9f, -2f),
                Quaternion.Euler(0, 0, 0f));
            var _6_3 = new CardTransform(new Vector3(2.35f, _centerY + 0.6f, -3f),
                Quaternion.Euler(0, 0, -10));
            var _6_4 = new CardTransform(new Vector3(-2.5f, _centerY - 1.97f, -4f),
                Quaternion.Euler(0, 0, 10));
            var _6_5 = new CardTransform(new Vector3(0, _centerY - 1.7f, -5f),
                Quaternion.Euler(0, 0, 0f));
            var _6_6 = new CardTransform(new Vector3(2.5f, _centerY - 2, -6f),
                Quaternion.Euler(0, 0, -10));

            _6.Add(_6_1);
            _6.Add(_6_2);
            _6.Add(_6_3);
            _6.Add(_6_4);
            _6.Add(_6_5);
            _6.Add(_6_6);

            _cardTransormDic.Add(6, _6);

            //7枚
            var _7 = new List<CardTransform>();

            // Seven cards: the three-card upper row from the six-card layout (with a slightly
            // different first Y) over a four-card lower row using the ±15°/±7.5° fan.
            var _7_1 = new CardTransform(new Vector3(-2.35f, _centerY + 0.68f, -1f),
                Quaternion.Euler(0, 0, 10));
            var _7_2 = new CardTransform(new Vector3(0, _centerY + 0.9f, -2f),
                Quaternion.Euler(0, 0, 0f));
            var _7_3 = new CardTransform(new Vector3(2.35f, _centerY + 0.6f, -3f),
                Quaternion.Euler(0, 0, -10));
            var _7_4 = new CardTransform(new Vector3(-3f, _centerY - 2.07f, -4f),
                Quaternion.Euler(0, 0, 15));
            var _7_5 = new CardTransform(new Vector3(-1.12f, _centerY - 1.68f, -5f),
                Quaternion.Euler(0, 0, 7.5f));
            var _7_6 = new CardTransform(new Vector3(1.12f, _centerY - 1.68f, -6f),
                Quaternion.Euler(0, 0, -7.5f));
            var _7_7 = new CardTransform(new Vector3(3f, _centerY - 2.24f, -7f),
                Quaternion.Euler(0, 0, -15));

            _7.Add(_7_1);
            _7.Add(_7_2);
            _7.Add(_7_3);
            _7.Add(_7_4);
            _7.Add(_7_5);
            _7.Add(_7_6);
            _7.Add(_7_7);

            _cardTransormDic.Add(7, _7);

            //8枚
            var _8 = new List<CardTransform>();

            // Eight cards: two four-card rows using the same X spacing (±3 and ±1.12) and tilts.
            // The upper row is centered about 0.3 to 0.9 above center.
            var _8_1 = new CardTransform(new Vector3(-3f, _centerY + 0.5f, -1f),
                Quaternion.Euler(0, 0, 15f));
            var _8_2 = new CardTransform(new Vector3(-1.12f, _centerY + 0.88f, -2f),
                Quaternion.Euler(0, 0, 7.5f));
            var _8_3 = new CardTransform(new Vector3(1.12f, _centerY + 0.88f, -3f),
                Quaternion.Euler(0, 0, -7.5f));
            var _8_4 = new CardTransform(new Vector3(3f, _centerY + 0.32f, -4f),
                Quaternion.Euler(0, 0, -15f));
            var _8_5 = new CardTransform(new Vector3(-3f, _centerY - 2.1f, -5f),
                Quaternion.Euler(0, 0, 15f));
            var _8_6 = new CardTransform(new Vector3(-1.12f, _centerY - 1.68f, -6f),
                Quaternion.Euler(0, 0, 7.5f));
            var _8_7 = new CardTransform(new Vector3(1.12f, _centerY - 1.68f, -7f),
                Quaternion.Euler(0, 0, -7.5f));
            var _8_8 = new CardTransform(new Vector3(3f, _centerY - 2.24f, -8f),
                Quaternion.Euler(0, 0, -15f));

            _8.Add(_8_1);
            _8.Add(_8_2);
            _8.Add(_8_3);
            _8.Add(_8_4);
            _8.Add(_8_5);
            _8.Add(_8_6);
            _8.Add(_8_7);
            _8.Add(_8_8);

            _cardTransormDic.Add(8, _8);

            //9枚
            var _9 = new List<CardTransform>();

            // Nine cards: the same four-card upper row as eight, over a five-card lower row that
            // adds a straight middle card at X 0 and widens the outer cards to ±3.15.
            var _9_1 = new CardTransform(new Vector3(-3f, _centerY + 0.5f, -1f),
                Quaternion.Euler(0, 0, 15f));
            var _9_2 = new CardTransform(new Vector3(-1.12f, _centerY + 0.88f, -2f),
                Quaternion.Euler(0, 0, 7.5f));
            var _9_3 = new CardTransform(new Vector3(1.12f, _centerY + 0.88f, -3f),
                Quaternion.Euler(0, 0, -7.5f));
            var _9_4 = new CardTransform(new Vector3(3f, _centerY + 0.32f, -4f),
                Quaternion.Euler(0, 0, -15f));
            var _9_5 = new CardTransform(new Vector3(-3.15f, _centerY - 1.96f, -5f),
                Quaternion.Euler(0, 0, 15f));
            var _9_6 = new CardTransform(new Vector3(-1.58f, _centerY - 1.68f, -6f),
                Quaternion.Euler(0, 0, 7.5f));
            var _9_7 = new CardTransform(new Vector3(0f, _centerY - 1.56f, -7f),
                Quaternion.Euler(0, 0, 0));
            var _9_8 = new CardTransform(new Vector3(1.58f, _centerY - 1.68f, -8f),
                Quaternion.Euler(0, 0, -7.5f));
            var _9_9 = new CardTransform(new Vector3(3.15f, _centerY - 2.09f, -9f),
                Quaternion.Euler(0, 0, -15f));

            _9.Add(_9_1);
            _9.Add(_9_2);
            _9.Add(_9_3);
            _9.Add(_9_4);
            _9.Add(_9_5);
            _9.Add(_9_6);
            _9.Add(_9_7);
            _9.Add(_9_8);
            _9.Add(_9_9);

            _cardTransormDic.Add(9, _9);

            //10枚
            var _10 = new List<CardTransform>();

            // Ten cards: two five-card rows with X at -3.15, -1.58, 0, 1.58, 3.15 and tilts from
            // +15° to -15°. Z keeps falling across both rows, from -1 to -10.
            var _10_1 = new CardTransform(new Vector3(-3.15f, _centerY + 0.6f, -1f),
                Quaternion.Euler(0, 0, 15f));
            var _10_2 = new CardTransform(new Vector3(-1.58f, _centerY + 0.88f, -2f),
                Quaternion.Euler(0, 0, 7.5f));
            var _10_3 = new CardTransform(new Vector3(0, _centerY + 1f, -3f),
                Quaternion.Euler(0, 0, 0));
            var _10_4 = new CardTransform(new Vector3(1.58f, _centerY + 0.88f, -4f),
                Quaternion.Euler(0, 0, -7.5f));
            var _10_5 = new CardTransform(new Vector3(3.15f, _centerY + 0.47f, -5f),
                Quaternion.Euler(0, 0, -15f));

            var _10_6 = new CardTransform(new Vector3(-3.15f, _centerY - 1.96f, -6f),
                Quaternion.Euler(0, 0, 15));
            var _10_7 = new CardTransform(new Vector3(-1.58f, _centerY - 1.68f, -7f),
                Quaternion.Euler(0, 0, 7.5f));
            var _10_8 = new CardTransform(new Vector3(0f, _centerY - 1.56f, -8f),
                Quaternion.Euler(0, 0, 0));
            var _10_9 = new CardTransform(new Vector3(1.58f, _centerY - 1.68f, -9f),
                Quaternion.Euler(0, 0, -7.5f));
            var _10_10 = new CardTransform(new Vector3(3.15f, _centerY - 2.09f, -10f),
                Quaternion.Euler(0, 0, -15f));

            _10.Add(_10_1);
            _10.Add(_10_2);
            _10.Add(_10_3);
            _10.Add(_10_4);
            _10.Add(_10_5);
            _10.Add(_10_6);
            _10.Add(_10_7);
            _10.Add(_10_8);
            _10.Add(_10_9);
            _10.Add(_10_10);

            _cardTransormDic.Add(10, _10);

            //11枚
            var _11 = new List<CardTransform>();

            // Eleven cards: the five-card upper row from ten over a six-card lower row with tilts
            // of 15, 10, 5, -5, -10, -15. The lower row has no untilted card.
            var _11_1 = new CardTransform(new Vector3(-3.15f, _centerY + 0.6f, -1f),
                Quaternion.Euler(0, 0, 15f));
            var _11_2 = new CardTransform(new Vector3(-1.58f, _centerY + 0.88f, -2f),
                Quaternion.Euler(0, 0, 7.5f));
            var _11_3 = new CardTransform(new Vector3(0, _centerY + 1f, -3f),
                Quaternion.Euler(0, 0, 0));
            var _11_4 = new CardTransform(new Vector3(1.58f, _centerY + 0.88f, -4f),
                Quaternion.Euler(0, 0, -7.5f));
            var _11_5 = new CardTransform(new Vector3(3.15f, _centerY + 0.47f, -5f),
                Quaternion.Euler(0, 0, -15f));
            var _11_6 = new CardTransform(new Vector3(-3.15f, _centerY - 1.96f, -6f),
                Quaternion.Euler(0, 0, 15));
            var _11_7 = new CardTransform(new Vector3(-1.83f, _centerY - 1.62f, -7f),
                Quaternion.Euler(0, 0, 10f));
            var _11_8 = new CardTransform(new Vector3(-0.58f, _centerY - 1.4f, -8f),
                Quaternion.Euler(0, 0, 5f));
            var _11_9 = new CardTransform(new Vector3(0.7f, _centerY - 1.44f, -9f),
                Quaternion.Euler(0, 0, -5f));
            var _11_10 = new CardTransform(new Vector3(1.96f, _centerY - 1.62f, -10f),
                Quaternion.Euler(0, 0, -10f));
            var _11_11 = new CardTransform(new Vector3(3.15f, _centerY - 2.09f, -11f),
                Quaternion.Euler(0, 0, -15));

            _11.Add(_11_1);
            _11.Add(_11_2);
            _11.Add(_11_3);
            _11.Add(_11_4);
            _11.Add(_11_5);
            _11.Add(_11_6);
            _11.Add(_11_7);
            _11.Add(_11_8);
            _11.Add(_11_9);
            _11.Add(_11_10);
            _11.Add(_11_11);

            _cardTransormDic.Add(11, _11);

            //12枚
            var _12 = new List<CardTransform>();

            // Twelve cards: two six-card rows with matching X positions and tilts, so the upper
            // row mirrors the lower one shifted up.
            var _12_1 = new CardTransform(new Vector3(-3.15f, _centerY + 0.37f, -1f),
                Quaternion.Euler(0, 0, 15f));
            var _12_2 = new CardTransform(new Vector3(-1.83f, _centerY + 0.71f, -2f),
                Quaternion.Euler(0, 0, 10f));
            var _12_3 = new CardTransform(new Vector3(-0.58f, _centerY + 0.93f, -3f),
                Quaternion.Euler(0, 0, 5f));
            var _12_4 = new CardTransform(new Vector3(0.7f, _centerY + 0.89f, -4f),
                Quaternion.Euler(0, 0, -5f));
            var _12_5 = new CardTransform(new Vector3(1.96f, _centerY + 0.71f, -5f),
                Quaternion.Euler(0, 0, -10f));
            var _12_6 = new CardTransform(new Vector3(3.15f, _centerY + 0.24f, -6f),
                Quaternion.Euler(0, 0, -15f));

            var _12_7 = new CardTransform(new Vector3(-3.15f, _centerY - 1.96f, -7f),
                Quaternion.Euler(0, 0, 15));
            var _12_8 = new CardTransform(new Vector3(-1.83f, _centerY - 1.62f, -8f),
                Quaternion.Euler(0, 0, 10f));
            var _12_9 = new CardTransform(new Vector3(-0.58f, _centerY - 1.4f, -9f),
                Quaternion.Euler(0, 0, 5f));
            var _12_10 = new CardTransform(new Vector3(0.7f, _centerY - 1.44f, -10f),
                Quaternion.Euler(0, 0, -5f));
            var _12_11 = new CardTransform(new Vector3(1.96f, _centerY - 1.62f, -11f),
                Quaternion.Euler(0, 0, -10f));

            var _12_12 = new CardTransform(new Vector3(3.15f, _centerY - 2.09f, -12f),
                Quaternion.Euler(0, 0, -15));

            _12.Add(_12_1);
            _12.Add(_12_2);
            _12.Add(_12_3);
            _12.Add(_12_4);
            _12.Add(_12_5);
            _12.Add(_12_6);
            _12.Add(_12_7);
            _12.Add(_12_8);
            _12.Add(_12_9);
            _12.Add(_12_10);
            _12.Add(_12_11);
            _12.Add(_12_12);

            _cardTransormDic.Add(12, _12);

            //13枚
            var _13 = new List<CardTransform>();

            // Thirteen cards, the largest size in the table: the six-card upper row from twelve
            // over a seven-card lower row that reinstates an untilted card near X 0.
            var _13_1 = new CardTransform(new Vector3(-3.15f, _centerY + 0.37f, -1f),
                Quaternion.Euler(0, 0, 15f));
            var _13_2 = new CardTransform(new Vector3(-1.83f, _centerY + 0.71f, -2f),
                Quaternion.Euler(0, 0, 10f));
            var _13_3 = new CardTransform(new Vector3(-0.58f, _centerY + 0.93f, -3f),
                Quaternion.Euler(0, 0, 5f));
            var _13_4 = new CardTransform(new Vector3(0.7f, _centerY + 0.89f, -4f),
                Quaternion.Euler(0, 0, -5f));
            var _13_5 = new CardTransform(new Vector3(1.96f, _centerY + 0.71f, -5f),
                Quaternion.Euler(0, 0, -10f));
            var _13_6 = new CardTransform(new Vector3(3.15f, _centerY + 0.24f, -6f),
                Quaternion.Euler(0, 0, -15f));

            var _13_7 = new CardTransform(new Vector3(-3.15f, _centerY - 1.96f, -7f),
                Quaternion.Euler(0, 0, 15));
            var _13_8 = new CardTransform(new Vector3(-2.15f, _centerY - 1.73f, -8f),
                Quaternion.Euler(0, 0, 10f));
            var _13_9 = new CardTransform(new Vector3(-1.1f, _centerY - 1.57f, -9f),
                Quaternion.Euler(0, 0, 5f));
            var _13_10 = new CardTransform(new Vector3(0.03f, _centerY - 1.4f, -10f),
                Quaternion.Euler(0, 0, 0f));
            var _13_11 = new CardTransform(new Vector3(1.1f, _centerY - 1.44f, -11f),
                Quaternion.Euler(0, 0, -5f));
            var _13_12 = new CardTransform(new Vector3(2.15f, _centerY - 1.62f, -12f),
                Quaternion.Euler(0, 0, -10f));

            var _13_13 = new CardTransform(new Vector3(3.15f, _centerY - 1.95f, -13f),
                Quaternion.Euler(0, 0, -15));

            _13.Add(_13_1);
            _13.Add(_13_2);
            _13.Add(_13_3);
            _13.Add(_13_4);
            _13.Add(_13_5);
            _13.Add(_13_6);
            _13.Add(_13_7);
            _13.Add(_13_8);
            _13.Add(_13_9);
            _13.Add(_13_10);
            _13.Add(_13_11);
            _13.Add(_13_12);
            _13.Add(_13_13);

            // Key 13 is the last entry. A hand of 14 or more cards for player One makes the lookup
            // in OnAlignCards throw KeyNotFoundException.
            _cardTransormDic.Add(13, _13);
        }
    }

    /// <summary>
    /// Sorts the hand, then starts a 0.25-second move and rotate tween on every card toward its
    /// slot and resets sprite sorting orders. It returns right after starting the tweens, without
    /// waiting for them to finish.
    /// </summary>
    protected override void OnAlignCards(CardAction cardAction)
    {
        // An empty hand has no key in the table (keys start at 1), so it must return before the
        // lookup.
        if (_cards.Count == 0)
        {
            return;
        }

        // Replaces _cards with a new sorted list. LINQ OrderBy is stable, so cards with equal type
        // and value keep their previous relative order. The sort must come before the loop because
        // slot index i is assigned by position in this sorted order.
        _cards = _cards.OrderBy(x => x.Data.Type).ThenBy(x => x.Data.Value).ToList();

        // Shared counter across the loop that assigns two consecutive sorting orders per card.
        int addOrder = 0;

        // Same guard as the table builder. For other players the hand is still sorted, but no card
        // is moved or reordered.
        if (PlayerId == PlayerId.One)
        {
            // Looks up the slot list by hand size. Because the list under key n has n entries,
            // list[i] is valid for every index in the loop.
            var list = _cardTransormDic[_cards.Count];

            for (int i = 0; i < _cards.Count; i++)
            {
                var card = _cards[i];
                var cTransform = list[i];

                // DOMove and DORotateQuaternion act in world space over 0.25 seconds. Calling
                // align again while a tween is running starts new tweens toward the new slots.
                card.transform.DOMove(cTransform.Position, 0.25f);
                card.transform.DORotateQuaternion(cTransform.Rotation, 0.25f);
                // The front sprite gets an even order: card i gets 2i. With three cards the fronts
                // get 0, 2 and 4.
                card.Front.transform.GetComponent<SpriteRenderer>().sortingOrder = addOrder++;
                // NonPlayable gets 2i+1, so it draws over its own front but under the next card's
                // front. Together with the falling slot Z, later cards in the sorted hand render
                // on top.
                card.NonPlayable.transform.GetComponent<SpriteRenderer>().sortingOrder = addOrder++;
            }
        }
    }
    #endregion
}
