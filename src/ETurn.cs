/// <summary>
/// Turn phases valued in declaration order, from EnemyOpening as 0 to PlayerClosing as 6.
/// </summary>
public enum ETurn
{
    EnemyOpening,
    PlayerOpening,
    EnemyWitness,
    PlayerWitness,
    JudgeOptions,
    EnemyClosing,
    PlayerClosing
}
