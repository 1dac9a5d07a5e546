// Stand-in for Aspose.Email.LoadOptions (Aspose.Email for .NET is not served): each kind of load
// options reads its own file format.
namespace Aspose.Email
{
    public abstract class LoadOptions
    {
        internal abstract MailMessage Read(string fileName);
    }
}
