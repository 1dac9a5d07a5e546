namespace CECommon
{
    /// <summary>
    /// Licensed add-ons of the product.
    /// </summary>
    public enum Addons
    {
        Classification
    }
}
