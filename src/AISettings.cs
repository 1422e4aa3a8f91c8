/// <summary>
/// Serialized enemy AI tuning: attack rate, block time and per-move chance numbers.
/// </summary>
[System.Serializable]
public class AISettings
{
    public float AttackRate;
    public int ChanceBlock;
    public int ChanceDizzyUppercut;
    public int ChancePunch;
    public int ChanceUppercut;
    public float TimeBlocking;
}
