/*
 * Declares the booster items and the game states.
 */
namespace Configurations
{
    /// <summary>
    /// Follows CoinManager.BOOSTER_PRICE order.
    /// </summary>
    public enum BoosterItem
    {
        RAINBOW,
        SUPERAIM,
        SUPERSWAP,
        DRAGONEGG,
        ANTI_BADBOON,
        ANTI_DEATH,
        ANTI_LATERNDRAIN,
        /// <summary>
        /// The values from _10EXTRA onwards get no store price label and no booster bar entry in
        /// the example scene.
        /// </summary>
        _10EXTRA,
        LANDTERNFILL_BLUE,
        LANDTERNFILL_RED,
        LANDTERNFILL_YELLOW,
        LANDTERNFILL_GREEN
    }

    public enum State
    {
        NOTHING,
        DELAY,
        PLAYING,
        WARNING,
        SHOPPING,
        BUYCOINS,
        GETFREECOIN
    }
}
