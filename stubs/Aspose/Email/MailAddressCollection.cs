// Stand-in for Aspose.Email.MailAddressCollection (Aspose.Email for .NET is not served).
namespace Aspose.Email
{
    public class MailAddressCollection : List<MailAddress>
    {
        public override string ToString()
        {
            return string.Join(", ", this);
        }
    }
}
