namespace CECommon.Interfaces
{
    /// <summary>
    /// Where an extraction field's value goes.
    /// </summary>
    public enum TargetTypes
    {
    }
}
