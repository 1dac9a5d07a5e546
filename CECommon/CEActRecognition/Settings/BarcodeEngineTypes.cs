namespace CEActRecognition.Settings
{
    /// <summary>
    /// The engines a barcode profile can use.
    /// </summary>
    public enum BarcodeEngineTypes
    {
        Abbyy,
        Aspose
    }
}
