namespace CECommon.Structures
{
    /// <summary>
    /// Where an anchor stands seen from the value.
    /// </summary>
    public enum AnchorPositions
    {
        North,
        South,
        East,
        West,
        NorthWest,
        NorthEast,
        SouthWest,
        SouthEast,
        Concentric
    }
}
