namespace CECommon.Interfaces
{
    /// <summary>
    /// What of a found value a field takes: the value itself (Zone for extraction fields, Value for
    /// classification fields), or for zone locators its position, size or confidence.
    /// </summary>
    public enum TargetTypes
    {
        Zone,
        MaskSearch,
        RegionSearch,
        ItemSearch,
        PageCorners,
        ItemSelectSearch,
        Preamble,
        NLMSearch,
        XValue,
        YValue,
        OX,
        OY,
        Width,
        Height,
        Confidence,
        Value = Zone
    }
}
