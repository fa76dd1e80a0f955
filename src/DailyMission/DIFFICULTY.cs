/*
 * Mission difficulty levels; easy is 0 and so the default, while the none value comes last at 3.
 */
namespace DailyMission
{
    public enum DIFFICULTY
    {
        DIFFICULTY_EASY,
        DIFFICULTY_NORMAL,
        DIFFICULTY_DIFFICULT,
        DIFFICLUTY_NONE,
    }
}
