namespace Fenratro.Battle
{
    public enum CellMarkType
    {
        Highlighted,
        WalkPath,
        AbilityRange,
        AbilityTarget,
    }
}
