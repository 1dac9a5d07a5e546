namespace CEImport.Settings
{
    /// <summary>
    /// What an import does with zip files: take them as they are, unpack them, unpack the zips
    /// inside too, and the same with the passwords given for protected zips.
    /// </summary>
    public enum ZipFileHandling
    {
        None,
        Extract,
        Recursive,
        RecursiveWithPassWordOnSpecificZipFile,
        RecursiveWithPassWordOnSpecificZipFileAndRecursive
    }
}
