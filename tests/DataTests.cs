/*
 * Checks the game's data managers, reached through DataManagers.Instance inside a fresh Session
 * for each test: the defaults on first boot, what survives Restart, what Reset clears in memory
 * and on disk, the fallback for a saved theme id that is unknown, and the edges of the rank,
 * difficulty and rate lookups. DataManagers.Instance is read again after each Restart rather than
 * kept from before it.
 */
using System.IO;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The data the game boots with: bundled defaults, saves, reset, and the lookups on them.
    /// </summary>
    public class DataTests
    {
        [Fact]
        public void DefaultsLoadChangesSaveAndResetRestores()
        {
            using (var s = new Session())
            {
                var data = DataManagers.Instance;
                var settings = data.SettingsDataManager.UserDataCollection;
                Assert.Equal((int)LanguageId.EN, settings.AppSettingData.LanguageId);
                Assert.Equal((int)GameTypeId.Batak, settings.GameSettingData.GameType.Id);
                Assert.Equal((int)GameRateState.Waiting, settings.GameSettingData.UserGameRateData.State);
                Assert.Equal(99, data.ThemeDataManager.UserDataCollection.UserThemeData.ThemeData.Id);
                Assert.Equal(1, data.AvatarDataManager.UserDataCollection.UserAvatarData.AvatarData.Id);
                Assert.Equal(0, data.ScoreDataManager.GetTotalScore());

                // The score is written with an explicit Save while the avatar is only set, so the
                // check after Restart expects SetUserAvatarData to persist by itself.
                data.ScoreDataManager.IncreaseTotalScore(120);
                data.ScoreDataManager.Save();
                data.AvatarDataManager.SetUserAvatarData(data.AvatarDataManager.GetAvatarData(3));
                s.Restart();
                data = DataManagers.Instance;
                Assert.Equal(120, data.ScoreDataManager.GetTotalScore());
                // The chosen avatar is read back through player One's data, not through the avatar
                // manager.
                Assert.Equal("avatar_3", data.PlayerDataManager.GetPlayerData((int)PlayerId.One).AvatarData.SpriteName);

                data.Reset();
                Assert.Equal(0, data.ScoreDataManager.GetTotalScore());
                Assert.Equal(1, data.AvatarDataManager.UserDataCollection.UserAvatarData.Id);
                // Reset must rewrite user_score.xml too, not only clear the total in memory.
                Assert.Contains("<Value>0</Value>", File.ReadAllText(Path.Combine(s.DataPath, "user_score.xml")));

                // A saved theme that no longer exists falls back to theme 99, saved at once.
                File.WriteAllText(Path.Combine(s.DataPath, "user_theme.xml"), "<UserDataCollection><UserThemeData><Id>42</Id></UserThemeData></UserDataCollection>");
                s.Restart();
                Assert.Equal(99, DataManagers.Instance.ThemeDataManager.UserDataCollection.UserThemeData.ThemeData.Id);
                Assert.Contains("<Id>99</Id>", File.ReadAllText(Path.Combine(s.DataPath, "user_theme.xml")));
            }
        }

        [Fact]
        public void RankLookupsAtRangeEdges()
        {
            using (var s = new Session())
            {
                var ranks = DataManagers.Instance.AchievementDataManager;
                // Rank 1 covers 0 to 99 and rank 2 starts at 100; rank 20 is the last one, so the
                // value 75000 and order 21 both give null.
                Assert.Equal(1, ranks.GetAchievementDataByValue(0).Order);
                Assert.Equal(1, ranks.GetAchievementDataByValue(99).Order);
                Assert.Equal(2, ranks.GetAchievementDataByValue(100).Order);
                Assert.Equal(20, ranks.GetAchievementDataByValue(74999).Order);
                Assert.Null(ranks.GetAchievementDataByValue(75000));
                Assert.Null(ranks.GetAchievementDataByOrder(21));

                var first = ranks.GetAchievementDataByOrder(1);
                // Completing rank 1 needs a value of 100, the start of rank 2, and is refused once
                // IsCompleted is set on the returned object.
                Assert.False(ranks.AllowComplete(first, 99));
                Assert.True(ranks.AllowComplete(first, 100));
                first.IsCompleted = true;
                Assert.False(ranks.AllowComplete(first, 100));
            }
        }

        [Fact]
        public void DifficultyPickAndRateThresholds()
        {
            using (var s = new Session())
            {
                // A seed whose first roll of 0..104 is 40: past level 1's 35, within level 2's 25.
                int seed = 0;
                while (new System.Random(seed).Next(0, 105) != 40) seed++;
                UnityEngine.Random.InitState(seed);
                Assert.Equal((int)Difficulty.LEVEL_2, DataManagers.Instance.DifficultyDataManager.GetBatakDifficultyData(false).Id);
                Assert.Equal((int)Difficulty.BEST, DataManagers.Instance.DifficultyDataManager.GetIhaleDifficultyData(true).Id);

                var settings = DataManagers.Instance.SettingsDataManager;
                // Count is the threshold itself: below 1000 no entry is found, and 2999 gives the
                // 2000 entry, not the next one up.
                Assert.Null(settings.GetGameRateData(999));
                Assert.Equal(1000, settings.GetGameRateData(1000).Count);
                Assert.Equal(2000, settings.GetGameRateData(2999).Count);
            }
        }
    }
}
