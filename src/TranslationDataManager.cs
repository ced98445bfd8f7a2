/*
 * Builds the game's UI text table in code when loaded; each entry pairs a keyword with a Turkish
 * and an English text. Lookups go through GetTranslationData by keyword. The keys used in Game,
 * such as btn_yes and confirm_popup_info_exitGame, must exist here with the same spelling.
 */
using UnityEngine;
using System.Collections.Generic;

using valvador.data.managers;

public class TranslationDataManager : NDataManager
{
    /// <summary>
    /// Null until OnLoad runs, and rebuilt from scratch on every load.
    /// </summary>
    public List<TranslationData> TranslationDataList;

    protected override void OnLoad()
    {
        CreateTranslationDataList();
    }

    /// <summary>
    /// Searches linearly for an exact keyword match and returns null when the key is absent. If a
    /// keyword were added twice, the first entry would win.
    /// </summary>
    public TranslationData GetTranslationData(string keyword)
    {
        return TranslationDataList.Find(x => x.Keyword == keyword);
    }

    /// <summary>
    /// The order of entries only matters for duplicate keywords, since lookups take the first
    /// match.
    /// </summary>
    private void CreateTranslationDataList()
    {
        TranslationDataList = new List<TranslationData>();

        // Button labels.
        TranslationDataList.Add(CreateTranslationData("btn_ok", "TAMAM", "OK"));
        TranslationDataList.Add(CreateTranslationData("btn_cancel", "İPTAL", "CANCEL"));
        TranslationDataList.Add(CreateTranslationData("btn_yes", "EVET", "YES"));
        TranslationDataList.Add(CreateTranslationData("btn_no", "HAYIR", "NO"));
        TranslationDataList.Add(CreateTranslationData("btn_login", "GİRİŞ YAP", "LOGIN"));
        TranslationDataList.Add(CreateTranslationData("btn_playAgain", "TEKRAR OYNA", "PLAY AGAIN"));
        TranslationDataList.Add(CreateTranslationData("btn_home", "ANA MENÜ", "HOME"));
        TranslationDataList.Add(CreateTranslationData("btn_rateUs", "DESTEKLE", "RATE US"));
        TranslationDataList.Add(CreateTranslationData("btn_on", "AÇIK", "ON"));
        TranslationDataList.Add(CreateTranslationData("btn_off", "KAPALI", "OFF"));

        // The label for the pass action.
        TranslationDataList.Add(CreateTranslationData("btn_pass", "PAS", "PASS"));

        // Headers for the end-of-game popups.
        TranslationDataList.Add(CreateTranslationData("gameWon_popup_header", "KAZANDINIZ!", "YOU WON!"));
        TranslationDataList.Add(CreateTranslationData("gameLost_popup_header", "KAYBETTİNİZ", "YOU LOST"));

        // Short info texts shown with rating and availability states.
        TranslationDataList.Add(CreateTranslationData("info_rate_us", "Lütfen Bizi Destekleyin!", "Please Rate Us!"));
        TranslationDataList.Add(CreateTranslationData("info_available", "Kullanılabilir", "Available"));
        TranslationDataList.Add(CreateTranslationData("info_active", "Aktif", "Active"));

        // Message texts for confirmation popups, each keyed by the action it confirms.
        TranslationDataList.Add(CreateTranslationData("confirm_popup_info_signIn", "Bu özelliği kullanabilmek için giriş yapmalısın.", "You must login for this action!"));
        TranslationDataList.Add(CreateTranslationData("confirm_popup_info_returnHome", "Oyundan çıkıp ana menüye dönmek istediğine emin misin?", "Are you sure want to end the game?"));
        TranslationDataList.Add(CreateTranslationData("confirm_popup_info_resetGame", "Yeni bir oyuna başlamak istediğine emin misin?", "Are you sure want to start new game?"));
        TranslationDataList.Add(CreateTranslationData("confirm_popup_info_exitGame", "Oyundan çıkmak istediğine emin misin?", "Are you sure want to quit game?"));
        TranslationDataList.Add(CreateTranslationData("confirm_popup_info_selectTheme", "Bu temayı kullanabilmek için bizi GooglePlay'de desteklemen yeterli!", "Would you like to rate us for unlocking Premium Themes?"));
        TranslationDataList.Add(CreateTranslationData("confirm_popup_info_doYouLike", "Batak'ı Beğendin mi?", "Do you like Spades?"));
        
        // Rank, game mode and difficulty labels. The two-line titles are split into _1 and _2
        // keys.
        TranslationDataList.Add(CreateTranslationData("info_rank_0_title", "ACEMİ", "BEGINNER"));
        TranslationDataList.Add(CreateTranslationData("info_rank_unlock_title", "Rütbe Atladın!", "You Are Promoted!"));
        TranslationDataList.Add(CreateTranslationData("info_gameType_title_1", "YÜKSELTMELİ", "OBLIGATED TO RAISE"));
        TranslationDataList.Add(CreateTranslationData("info_gameType_title_2", "OYUN MODU", "GAME MODE"));
        TranslationDataList.Add(CreateTranslationData("info_bestDificulty_title_1", "4 AS İLE BAŞLAMAK", "STARTING WITH 4 ACE"));
        TranslationDataList.Add(CreateTranslationData("info_bestDificulty_title_2", "İÇİN BİR VİDEO İZLE", "PLEASE WATCH VIDEO"));
        
        // Avatar names 1 to 6 all use the same text, the player's own label. Names 7 to 12 are
        // opponents, with a separate name in each language.
        TranslationDataList.Add(CreateTranslationData("avatar_name_1", "SİZ", "YOU"));
        TranslationDataList.Add(CreateTranslationData("avatar_name_2", "SİZ", "YOU"));
        TranslationDataList.Add(CreateTranslationData("avatar_name_3", "SİZ", "YOU"));
        TranslationDataList.Add(CreateTranslationData("avatar_name_4", "SİZ", "YOU"));
        TranslationDataList.Add(CreateTranslationData("avatar_name_5", "SİZ", "YOU"));
        TranslationDataList.Add(CreateTranslationData("avatar_name_6", "SİZ", "YOU"));
        TranslationDataList.Add(CreateTranslationData("avatar_name_7", "MERT", "ROB"));
        TranslationDataList.Add(CreateTranslationData("avatar_name_8", "KEREM", "MICHAEL"));
        TranslationDataList.Add(CreateTranslationData("avatar_name_9", "BORA", "CHARLES"));
        TranslationDataList.Add(CreateTranslationData("avatar_name_10", "EYLÜL", "CAROLE"));
        TranslationDataList.Add(CreateTranslationData("avatar_name_11", "YASEMİN", "STEPH"));
        TranslationDataList.Add(CreateTranslationData("avatar_name_12", "NEHİR", "AMBER"));

        // Twenty rank titles, keyed from 1 to 20.
        TranslationDataList.Add(CreateTranslationData("achievement_name_1", "ER", "PRIVATE"));
        TranslationDataList.Add(CreateTranslationData("achievement_name_2", "ONBAŞI", "CORPORAL"));
        TranslationDataList.Add(CreateTranslationData("achievement_name_3", "ÇAVUŞ", "SERGEANT"));
        TranslationDataList.Add(CreateTranslationData("achievement_name_4", "ÜSTÇAVUŞ", "SERGEANT S."));
        TranslationDataList.Add(CreateTranslationData("achievement_name_5", "BAŞÇAVUŞ", "SERGEANT M."));
        TranslationDataList.Add(CreateTranslationData("achievement_name_6", "ASTEĞMEN", "OFFICER CADET"));
        TranslationDataList.Add(CreateTranslationData("achievement_name_7", "TEĞMEN", "II. LIEUTENANT"));
        TranslationDataList.Add(CreateTranslationData("achievement_name_8", "ÜSTEGMEN", "I. LIEUTENANT"));
        TranslationDataList.Add(CreateTranslationData("achievement_name_9", "YÜZBAŞI", "CAPTAIN"));
        TranslationDataList.Add(CreateTranslationData("achievement_name_10", "BİNBAŞI", "MAJOR"));
        TranslationDataList.Add(CreateTranslationData("achievement_name_11", "YARBAY", "L. COLONEL"));
        TranslationDataList.Add(CreateTranslationData("achievement_name_12", "ALBAY", "COLONEL"));
        TranslationDataList.Add(CreateTranslationData("achievement_name_13", "TUĞGENERAL", "B. GENERAL"));
        TranslationDataList.Add(CreateTranslationData("achievement_name_14", "TÜMGENERAL", "M. GENERAL"));
        TranslationDataList.Add(CreateTranslationData("achievement_name_15", "KORGENERAL", "L. GENERAL"));
        TranslationDataList.Add(CreateTranslationData("achievement_name_16", "ORGENERAL", "GENERAL"));
        TranslationDataList.Add(CreateTranslationData("achievement_name_17", "GENELKURMAY B.", "CHIEF Of ARMY"));
        TranslationDataList.Add(CreateTranslationData("achievement_name_18", "ORAMİRAL", "VICE ADMIRAL"));
        TranslationDataList.Add(CreateTranslationData("achievement_name_19", "MAREŞAL", "MARSHAL"));
        TranslationDataList.Add(CreateTranslationData("achievement_name_20", "BÜYÜK KOMUTAN", "G. COMMANDER"));
    }

    /// <summary>
    /// Adds the TR text first and the EN text second, so each entry's TextDataList holds exactly
    /// two items in that order.
    /// </summary>
    public TranslationData CreateTranslationData(string keyword, string textTR, string textEN)
    {
        TranslationData translationData = new TranslationData();
        translationData.Keyword = keyword;
        translationData.TextDataList = new List<TranslationTextData>();
        translationData.TextDataList.Add(CreateTranslationTextData(LanguageId.TR, textTR));
        translationData.TextDataList.Add(CreateTranslationTextData(LanguageId.EN, textEN));
        return translationData;
    }

    /// <summary>
    /// Stores the language as its integer value from ToInt().
    /// </summary>
    public TranslationTextData CreateTranslationTextData(LanguageId languageId, string text)
    {
        TranslationTextData translationTextData = new TranslationTextData();
        translationTextData.LanguageId = languageId.ToInt();
        translationTextData.Text = text;
        return translationTextData;
    }
}
