/// <summary>
/// Tag names and PlayerPrefs keys in one place; the football scene tags its floor with Tags.floor
/// and the example reads the football high score under PrefKeys.Ints.FootballHighScore. Keys are
/// grouped by the stored kind, int or flag.
/// </summary>
public static class Constants
{
    public static class Tags
    {
        public const string floor = "Floor";
        public const string wallLeft = "WallLeft";
        public const string wallRight = "WallRight";
    }

    public static class PrefKeys
    {
        public static class Ints
        {
            public const string FootballHighScore = "FootballHighScore";
            public const string LastBoughtGenIndex = "LastBoughtGenIndex";
            public const string LastBoughtGenLevel = "LastBoughtGenLevel";
        }

        public static class Bools
        {
            public const string HasRecievedFootballGameLootbox = "HasRecievedFootballGameLootbox";
            public const string HasPlayedCareerMode = "HasPlayedCareerMode";
        }
    }
}
