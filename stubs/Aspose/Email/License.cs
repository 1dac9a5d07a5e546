// Stand-in for Aspose.Email.License (Aspose.Email for .NET is not served): SetLicense only.
namespace Aspose.Email
{
    public class License
    {
        /// <summary>
        /// Looks for the licence as a path, then beside the program, as the real one does, and
        /// throws FileNotFoundException when no place holds it. A file that is there is not
        /// accepted either: this stand-in cannot verify an Aspose licence.
        /// </summary>
        public void SetLicense(string licenseName)
        {
            if (!File.Exists(licenseName) && !File.Exists(Path.Combine(AppContext.BaseDirectory, licenseName)))
                throw new FileNotFoundException("Cannot find license '" + licenseName + "'.", licenseName);
            throw new InvalidOperationException("The license '" + licenseName + "' is not accepted: this stand-in cannot verify an Aspose license.");
        }
    }
}
