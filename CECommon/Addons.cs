namespace CECommon
{
    /// <summary>
    /// Licensed add-ons. Members come with the parts that use them.
    /// </summary>
    public enum Addons
    {
        BarCodeRecognition,
        KofaxCapture
    }
}
