/*
 * A plain holder that pairs a Ranks value with a Highs value.
 */
namespace Mogade
{
    public class SavedScore
    {
        public Ranks Ranks { get; set; }
        public Highs Highs { get; set; }
    }

}
