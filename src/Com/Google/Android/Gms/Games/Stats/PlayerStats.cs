using Com.Google.Android.Gms.Common.Data;

namespace Com.Google.Android.Gms.Games.Stats
{
    /// <summary>
    /// Every getter uses -1 or -1.0f for unknown, even where its own comment promises a
    /// non-negative value or a range of [0.0, 1.0]. Check for a negative value before using any of
    /// them as a count, probability or percentile. The percentile and probability getters return
    /// fractions, so 0.70 means 70 percent. The day, purchase and session counts are whole numbers.
    /// The session length is in milliseconds.
    /// </summary>
    public interface PlayerStats
    {
        /**
      * Returns a prediction of this player's predicted average session length in milliseconds, or
      * -1.0f if unknown.
      * <p>
      * This is a real number and non negative.
      */

    float getAverageSessionLength();


        /**
          * Returns the predicted churn rate for this player over the next fourteen days or -1.0f if
          * churn cannot be predicted for this player.
          * <p/>
          * This value is guaranteed to be between [0.0, 1.0].
          */

        float getChurnProbability();


        /**
          * Returns the number of days since this player last played or -1 if unknown.
         * <p/>
         * This is an integer anguranteed to be non negative.
          */
        int getDaysSinceLastPlayed();


        /**
          * Gets the number of in-app purchases the player has made during their playing lifetime or
          * would return -1 under unknown circumstances.
          * <p/>
          * This value is guaranteed to be non-negative.
          */

        int getNumberOfPurchases();

        /**
          * Returns the number of sessions this player has played in their playing lifetime or -1 if
          * unknown.
          * <p/>
          * This is an integer and guaranteed to be non-negative.
         */
        int getNumberOfSessions();

        /**
           * Returns the percentile this player falls into for average session length when compared to
           * all other players over the past 28 days. For example, if this player has an average session
           * length of 4.5 minutes, which is higher than 70 percent of all other players over the past
           * 28 days, this method would return 0.70.
           * <p/>
           * This value is guaranteed to be between [0.0, 1.0] or will be -1.0 if unknown.
           */

        float getSessionPercentile();


        /**
          * Returns the percentile this player falls into for historical spend when compared to all
          * other players over their lifetime. For example, if a player has spent $4.00 USD which is
          * higher than 90 percent of all other players games, this method would return 0.90.
          * <p/>
          * This value is guaranteed to be between [0.0, 1.0] or will be -1.0 if unknown.
          */
        float getSpendPercentile();


        /**
          * Returns the probability that this player will spend money in game over the next twenty-eight
          * days or -1 if unknown.
          * <p/>
          * This is a monetary value that is guaranteed to be non-null under normal circumstances.
          */
        float getSpendProbability();


        /**
          * Returns the probability that this player falls into the 95th percentile of all "high
          * spenders" over the next twenty-eight days or -1 if unknown.
          * <p/>
          * This value is guaranteed to be between [0.0, 1.0] or will be -1.0 if unknown.
          */
        float getHighSpenderProbability();

        /**
          * Returns the total amount of money that this player is estimated to spend over the next
          * twenty-eight days. This is a monetary value that is guaranteed to be non-null or will be a
         * value of -1 if unknown.
          */

        float getTotalSpendNext28Days();
    }
}
