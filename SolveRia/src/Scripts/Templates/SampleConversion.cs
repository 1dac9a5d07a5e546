using System.Collections.Generic;

/// <summary>
/// A conversion script: Convert gets the file and the output folder and returns the converted
/// files (here the file as it is).
/// </summary>
public class SampleConversion
{
    public List<string> Convert(string fileName, string outputFolder)
    {
        return new List<string> { fileName };
    }
}
