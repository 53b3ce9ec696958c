namespace Mogade
{
    /// <summary>
    /// An achievement the player has earned, as the AchievementEarned call returns it.
    /// </summary>
    public class Achievement
    {
        public string Id { get; set; }
        public int Points { get; set; }
    }
}
