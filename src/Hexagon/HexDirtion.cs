namespace Fenratro.Hexagon
{
    /// <summary>
    /// The six neighbours of a hex in axial order, as the grid numbers them 0 to 5; all is every
    /// direction.
    /// </summary>
    public enum HexDirtion
    {
        right,
        upRight,
        upLeft,
        left,
        downLeft,
        downRight,
        all,
    }
}
