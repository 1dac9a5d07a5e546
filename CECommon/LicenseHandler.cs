namespace CECommon
{
    /// <summary>
    /// Loads the licences of the Aspose products that the converter uses.
    /// </summary>
    public class LicenseHandler
    {
        /// <summary>
        /// Throws when the licence file is missing or not accepted.
        /// </summary>
        public void LoadAsposeLicenses()
        {
            new Aspose.Email.License().SetLicense("Aspose.Total.NET.lic");
        }
    }
}
