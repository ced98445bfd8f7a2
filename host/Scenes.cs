/*
 * Builds the Init, Start and Game scenes in code and registers each builder under its scene name.
 * Child, Add, Make and Fill are shared by all builders. Make creates a named child and adds a
 * component, then Fill creates a child for each public reference field that is still empty and
 * recurses into new MonoBehaviours. Builders set by hand the links a generic fill can't make, such
 * as nested carousels, templates and shared managers, then call Fill for the rest; Fill leaves set
 * fields alone. Templates live under an inactive Prefabs root.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using valvador.ui.controls.button;
using valvador.ui.controls.carousel;
using valvador.ui.controls.toggle;
using valvador.ui.popup;

namespace Host
{
    /// <summary>
    /// The three scenes, built in code: the objects, components and references the scripts read.
    /// Objects are named after the fields that hold them.
    /// </summary>
    public static class Scenes
    {
        public static void Register()
        {
            Engine.RegisterScene("Init", BuildInit);
            Engine.RegisterScene("Start", BuildStart);
            Engine.RegisterScene("Game", BuildGame);
        }

        #region Helpers

        static GameObject Child(Transform parent, string name, bool active = true)
        {
            var go = new GameObject(name);
            // With worldPositionStays false, the child keeps its default local position under the
            // parent; a null parent makes a scene root.
            if (parent != null) go.transform.SetParent(parent, false);
            // An inactive object, such as a popup or the Prefabs root, keeps its whole subtree out
            // of the host's look and click walks.
            go.SetActive(active);
            return go;
        }

        static Component Add(GameObject go, Type type)
        {
            // A toggle is clicked through the button on its own object.
            if (typeof(NToggle).IsAssignableFrom(type) && go.GetComponent<Button>() == null) go.AddComponent<Button>();
            return go.AddComponent(type);
        }

        static T Make<T>(Transform parent, string name, bool active = true) where T : Component
        {
            // The component is added before Fill, so Fill can read its fields.
            var component = (T)Add(Child(parent, name, active), typeof(T));
            Fill(component);
            return component;
        }

        /// <summary>
        /// Gives every empty GameObject or component field a child named after it; a caption Text
        /// (TxtX or TxtBtnX) goes under its button BtnX. Fields set before are left as they are.
        /// </summary>
        static void Fill(Component component)
        {
            var type = component.GetType();
            // Only public instance fields are seen; private ones stay as they are.
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                // Unity's truth test: a live object counts as set, while a null or destroyed one
                // is replaced.
                if (field.GetValue(component) is UnityEngine.Object o && o) continue;
                var fieldType = field.FieldType;
                if (fieldType == typeof(GameObject))
                {
                    var go = Child(component.transform, field.Name);
                    // GameObject fields named Img… also get an Image, so look can show them.
                    if (field.Name.StartsWith("Img")) go.AddComponent<Image>();
                    field.SetValue(component, go);
                    continue;
                }
                // Lists, value types, strings and abstract component types are left for the
                // builder to set.
                if (!typeof(Component).IsAssignableFrom(fieldType) || fieldType.IsAbstract) continue;

                var parent = component.transform;
                if (fieldType == typeof(Text))
                {
                    // TxtBtnPlay and TxtPlay both look for a field BtnPlay. If that button is
                    // already set when the Text field is reached, the text is made under it and
                    // look shows it as the button's caption; otherwise the text stays under the
                    // component.
                    string rest = field.Name.StartsWith("TxtBtn") ? field.Name.Substring(6) : field.Name.Substring(3);
                    var button = type.GetField("Btn" + rest)?.GetValue(component) as Component;
                    if (button) parent = button.transform;
                }
                var child = Child(parent, field.Name);
                // Transform fields take the child's own transform. Other types get that component
                // through Add, so toggles also get a Button.
                var value = typeof(Transform).IsAssignableFrom(fieldType) ? child.transform : Add(child, fieldType);
                field.SetValue(component, value);
                // Only MonoBehaviours are filled in turn, so nested views get their own children;
                // a SpriteRenderer field is only created.
                if (value is MonoBehaviour) Fill(value);
            }
        }

        static GameObject Prefabs()
        {
            return Child(null, "Prefabs", false);
        }

        #endregion

        #region Init

        static void BuildInit()
        {
            // Game and the managers it needs share one root that Game keeps across scenes; the
            // managers come first so they are awake before Game.OnAwake uses them.
            var root = new GameObject("Game");
            root.AddComponent<SceneManager>();
            var sound = (SoundManager)Add(root, typeof(SoundManager));
            // One clip per SoundName, in the enum's order: one sample, one channel, 44100 Hz,
            // named after the sound.
            sound.ClipList = Enum.GetNames(typeof(SoundName)).Select(n => AudioClip.Create(n, 1, 1, 44100, false)).ToList();
            sound.AudioSource = root.AddComponent<AudioSource>();
            root.AddComponent<TranslationManager>();
            root.AddComponent<SettingsManager>();
            root.AddComponent<SocialManager>();
            root.AddComponent<ThemeManager>();
            root.AddComponent<GoogleAdManager>();
            root.AddComponent<Game>();

            var canvas = Child(null, "Canvas");
            // The splash's canvas group starts fully transparent.
            Make<SplashView>(canvas.transform, "SplashView").canvasGroup.alpha = 0;
        }

        #endregion

        #region Start

        static void BuildStart()
        {
            var canvas = Child(null, "Canvas");
            var prefabs = Prefabs();
            // Built in the same order as Game: the PopupManager with every popup first, then
            // ViewManager, then the menu views.
            BuildPopups(canvas.transform, prefabs.transform);
            canvas.AddComponent<ViewManager>();
            Make<StartMenuView>(canvas.transform, "StartMenuView");
            Make<SocialMenuView>(canvas.transform, "SocialMenuView");
        }

        #endregion

        #region Game

        static void BuildGame()
        {
            var canvas = Child(null, "Canvas");
            var prefabs = Prefabs();
            BuildPopups(canvas.transform, prefabs.transform);
            canvas.AddComponent<ViewManager>();

            // Cards live under a Board root outside the canvas, with the card manager and
            // animation manager on it; the card template and the collect-animation container sit
            // under the inactive Prefabs root.
            var board = Child(null, "Board");
            var cardManager = board.AddComponent<CardManager>();
            cardManager.CardPrefab = CardPrefab(prefabs.transform);
            var animationManager = board.AddComponent<CardAnimationManager>();
            animationManager.CardCollectAnimContainerPrefab = Child(prefabs.transform, "CardCollectAnimContainer");
            var holders = BuildCardHolders(board.transform);

            var boardBg = Make<BoardBgView>(canvas.transform, "BoardBgView");
            var gameCount = Make<GameCountPanelView>(canvas.transform, "GameCountPanelView");
            var koz = Make<KozIconPanelView>(canvas.transform, "KozIconPanelView");
            // Four seat views, BoardView_1 to BoardView_4, in seat order.
            var boards = Enumerable.Range(1, 4).Select(i => Make<BoardView>(canvas.transform, "BoardView_" + i)).ToList();
            Make<SettingsPanelView>(canvas.transform, "SettingsPanelView");

            var managers = Child(null, "GameManagers").AddComponent<GameManagers>();
            managers.BatakGameManager = GameManager<BatakGameManager>(managers.transform);
            managers.IhaleGameManager = GameManager<IhaleGameManager>(managers.transform);

            // Both the Batak and the Ihale manager get the same card manager, animation manager,
            // views and holders. The local function is called only after those locals are assigned
            // above.
            T GameManager<T>(Transform parent) where T : GameManager
            {
                var manager = Child(parent, typeof(T).Name).AddComponent<T>();
                manager.CardManager = cardManager;
                manager.CardAnimationManager = animationManager;
                manager.GameCountPanelView = gameCount;
                manager.KozIconPanelView = koz;
                manager.BoardBgView = boardBg;
                manager.PlayerBoardViewList = boards;
                manager.CardHolders = holders;
                return manager;
            }
        }

        static Card CardPrefab(Transform prefabs)
        {
            var card = Child(prefabs, "Card").AddComponent<Card>();
            card.Front = Child(card.transform, "Front").AddComponent<SpriteRenderer>();
            card.Back = Child(card.transform, "Back").AddComponent<SpriteRenderer>();
            // Resources.Load returns null when no sprite is at that path, leaving the back without
            // a sprite.
            card.Back.sprite = Resources.Load<Sprite>("sprites/_themes/cards/card_bg_default");
            card.NonPlayable = Child(card.transform, "NonPlayable").AddComponent<SpriteRenderer>();
            return card;
        }

        static CardHolders BuildCardHolders(Transform parent)
        {
            var holders = Child(parent, "CardHolders").AddComponent<CardHolders>();
            holders.Deck = Make<DeckHolder>(holders.transform, "Deck");
            // A SpriteRenderer on the deck's Cover object is stored in CoverSr.
            holders.Deck.CoverSr = holders.Deck.Cover.AddComponent<SpriteRenderer>();
            holders.Center = Make<CenterCardHolder>(holders.transform, "Center");
            // World positions: the center slots are one unit from the origin, with Player 1 below,
            // 2 right, 3 above and 4 left. The hands below sit farther out on the same sides.
            holders.Center.PlayerSlot_1.transform.position = new Vector3(0, -1, 0);
            holders.Center.PlayerSlot_2.transform.position = new Vector3(1, 0, 0);
            holders.Center.PlayerSlot_3.transform.position = new Vector3(0, 1, 0);
            holders.Center.PlayerSlot_4.transform.position = new Vector3(-1, 0, 0);
            var seats = new[] { new Vector3(0, -4, 0), new Vector3(5, 0, 0), new Vector3(0, 5, 0), new Vector3(-5, 0, 0) };
            var hands = new PlayerCardHolder[4];
            for (int i = 0; i < 4; i++)
            {
                hands[i] = Make<PlayerCardHolder>(holders.transform, "Player_" + (i + 1));
                // Player_i gets PlayerId i and seats[i - 1], for i from 1 to 4.
                hands[i].PlayerId = (PlayerId)(i + 1);
                hands[i].transform.position = seats[i];
            }
            holders.Player_1 = hands[0];
            holders.Player_2 = hands[1];
            holders.Player_3 = hands[2];
            holders.Player_4 = hands[3];
            return holders;
        }

        #endregion

        #region Popups

        /// <summary>
        /// Every popup class under the scene's PopupManager, inactive and named after its PopupName.
        /// </summary>
        static void BuildPopups(Transform canvas, Transform prefabs)
        {
            // Every popup is created inactive, so none appears in look until the game turns it on.
            var manager = Child(canvas, "PopupManager").AddComponent<PopupManager>();
            var parent = manager.transform;

            Make<ConfirmPopup>(parent, PopupName.ConfirmPopup.ToString(), false);
            Make<InfoPopup>(parent, PopupName.InfoPopup.ToString(), false);
            Make<SelectKozPopup>(parent, PopupName.SelectKozPopup.ToString(), false);
            Make<RankUnlockPopup>(parent, PopupName.RankUnlockPopup.ToString(), false);

            var settings = Child(parent, PopupName.SettingsPopup.ToString(), false).AddComponent<SettingsPopup>();
            settings.SettingsView = SettingsView(settings.transform);
            // SettingsView is set by hand first, so Fill adds only the fields still empty.
            Fill(settings);

            var shop = Child(parent, PopupName.ShopPopup.ToString(), false).AddComponent<ShopPopup>();
            shop.ThemeCarousel = Carousel<ShopPopupCarousel, ShopPopupCarouselItem>(shop.transform, "ThemeCarousel", prefabs);
            shop.ThemeCarousel.ShopPopup = shop;
            var shopItem = (ShopPopupCarouselItem)shop.ThemeCarousel.ItemPrefab;
            // The theme title moves under BtnTheme, so look shows it as that button's caption
            // rather than as a separate text.
            shopItem.TxtTitle.transform.SetParent(shopItem.BtnTheme.transform, false);
            Fill(shop);

            var avatar = Child(parent, PopupName.AvatarSelectPopup.ToString(), false).AddComponent<AvatarSelectPopup>();
            avatar.AvatarCarousel = Carousel<AvatarSelectPopupCarousel, AvatarSelectPopupCarouselItem>(avatar.transform, "AvatarCarousel", prefabs);
            var avatarItem = (AvatarSelectPopupCarouselItem)avatar.AvatarCarousel.ItemPrefab;
            // ImgAvatar moves under BtnAvatar, into the button's subtree.
            avatarItem.ImgAvatar.transform.SetParent(avatarItem.BtnAvatar.transform, false);
            Fill(avatar);

            var rank = Child(parent, PopupName.RankListPopup.ToString(), false).AddComponent<RankListPopup>();
            rank.RankCarousel = Carousel<RankListPopupCarousel, RankListPopupCarouselItem>(rank.transform, "RankCarousel", prefabs);
            rank.RankCarousel.RankListPopup = rank;
            Fill(rank);

            var bid = Child(parent, PopupName.SelectBidPopup.ToString(), false).AddComponent<SelectBidPopup>();
            // Batak offers PASS and One through Seven; Ihale offers only PASS and Five through
            // Seven. Names shared by both sets, such as Five, get #1 and #2 in look while both
            // sets are active.
            bid.Buttons_Batak = BidButtons(bid.transform, "Buttons_Batak", new[] { Bid.PASS, Bid.One, Bid.Two, Bid.Three, Bid.Four, Bid.Five, Bid.Six, Bid.Seven });
            bid.Buttons_Ihale = BidButtons(bid.transform, "Buttons_Ihale", new[] { Bid.PASS, Bid.Five, Bid.Six, Bid.Seven });
            Fill(bid);

            var round = Make<GameRoundEndPopup>(parent, PopupName.GameRoundEndPopup.ToString(), false);
            // Each end popup gets four result items, PlayerResultItem_1 to PlayerResultItem_4, and
            // look prints each as one row.
            round.PlayerResultItemList = ResultItems(round.transform);
            var won = Make<GameWonPopup>(parent, PopupName.GameWonPopup.ToString(), false);
            won.PlayerResultItemList = ResultItems(won.transform);
            var lost = Make<GameLostPopup>(parent, PopupName.GameLostPopup.ToString(), false);
            lost.PlayerResultItemList = ResultItems(lost.transform);
        }

        static List<GameEndPopupPlayerResultItem> ResultItems(Transform popup)
        {
            return Enumerable.Range(1, 4).Select(i => Make<GameEndPopupPlayerResultItem>(popup, "PlayerResultItem_" + i)).ToList();
        }

        static SettingsView SettingsView(Transform parent)
        {
            var view = Child(parent, "SettingsView").AddComponent<SettingsView>();
            // The has-upper toggle is built by hand with BtnNormal and BtnSelected, each holding
            // its own caption text. The same object is set as both ToggleHasUpper and
            // BtnToggleHasUpper.
            var hasUpper = (NButtonToggle)Add(Child(view.transform, "ToggleHasUpper"), typeof(NButtonToggle));
            hasUpper.BtnNormal = Child(hasUpper.transform, "BtnNormal");
            Child(hasUpper.BtnNormal.transform, "TxtBtnNormal").AddComponent<Text>();
            hasUpper.BtnSelected = Child(hasUpper.transform, "BtnSelected");
            Child(hasUpper.BtnSelected.transform, "TxtBtnSelected").AddComponent<Text>();
            view.ToggleHasUpper = hasUpper;
            view.BtnToggleHasUpper = hasUpper;
            Fill(view);
            // Fill has created both game-type toggles by now; the group takes them in the order
            // Batak, Ihale.
            view.ToggleGroupGameType.ToggleList = new List<NToggle> { view.ToogleGameTypeBatak, view.ToogleGameTypeIhale };
            return view;
        }

        static TCarousel Carousel<TCarousel, TItem>(Transform parent, string name, Transform prefabs) where TCarousel : NCarousel where TItem : NCarouselItem
        {
            var carousel = Child(parent, name).AddComponent<TCarousel>();
            // The item template is filled like any view and named after its type under Prefabs;
            // ItemContainer is a plain child of the carousel.
            carousel.ItemPrefab = Make<TItem>(prefabs, typeof(TItem).Name);
            carousel.ItemContainer = Child(carousel.transform, "ItemContainer");
            return carousel;
        }

        static SelectBidPopupButtons BidButtons(Transform parent, string name, Bid[] bids)
        {
            var buttons = Child(parent, name).AddComponent<SelectBidPopupButtons>();
            buttons.ButtonList = bids.Select(b =>
            {
                var go = Child(buttons.transform, b.ToString());
                // The Button is added before SelectBidPopupButton, which makes each bid clickable
                // by its Bid name and shown in look.
                go.AddComponent<Button>();
                var button = go.AddComponent<SelectBidPopupButton>();
                button.Bid = b;
                Fill(button);
                return button;
            }).ToList();
            return buttons;
        }

        #endregion
    }
}
