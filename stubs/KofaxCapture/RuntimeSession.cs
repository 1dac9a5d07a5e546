// Stand-in for the Kofax Capture runtime session (Kofax Capture is not installed on these
// machines): Login throws, as it does where no Kofax Capture is installed.
namespace Kofax.Capture.Runtime
{
    public class RuntimeSession
    {
        /// <summary>
        /// Logs on to Kofax Capture; an empty user name logs on as the Windows user.
        /// </summary>
        public static RuntimeSession Login(string userName, string password)
        {
            throw new PlatformNotSupportedException("Kofax Capture is not installed on this machine.");
        }

        public List<BatchClass> BatchClasses { get; } = new List<BatchClass>();

        public void Logout()
        {
        }
    }
}
