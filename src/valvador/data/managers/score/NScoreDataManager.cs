/*
 * Keeps the bundled score types and the user's value for each type, and both are matched by Type.
 * IncreaseScore and GetScore act on the first user entry with the given type, so that entry must
 * exist.
 */
using System.Xml.Serialization;

namespace valvador.data.managers.score
{
    /// <summary>
    /// Scores by type: the bundled types and the user's values.
    /// </summary>
    public class NScoreDataManager : NDataManager
    {
        public NDataCollection<NScoreData> DataCollection;
        public NUserDataCollection<NUserScoreData> UserDataCollection;

        public void IncreaseScore(int type, int value)
        {
            NUserScoreData userScoreData = UserDataCollection.DataList.Find(x => x.Type == type);
            userScoreData.Value += value;
        }

        public int GetScore(int type)
        {
            NUserScoreData userScoreData = UserDataCollection.DataList.Find(x => x.Type == type);
            return userScoreData.Value;
        }
    }

    public class NScoreData
    {
        public int Type;
    }

    public class NUserScoreData
    {
        public int Type;
        public int Value;

        /// <summary>
        /// This link is left out of the saved XML, so only Type and Value are written.
        /// </summary>
        [XmlIgnore]
        public NScoreData ScoreData;
    }
}
