/// <summary>
/// Serializable reward type with no fields; FightController holds one.
/// </summary>
[System.Serializable]
public class Reward
{
}
