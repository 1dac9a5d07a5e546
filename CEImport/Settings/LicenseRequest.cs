using System;
using System.Collections.Generic;

namespace CEImport.Settings
{
    /// <summary>
    /// What a licence is asked for with: the server's host name, Windows version and network
    /// adapters (the designer writes it, encrypted, as a .lir file).
    /// </summary>
    public class LicenseRequest
    {
        public DateTime CreationDate { get; set; }

        public string ServerHostName { get; set; }

        public string WindowsName { get; set; }

        public List<LicenseNetworkInterface> NetworkInterfaces { get; set; } = new List<LicenseNetworkInterface>();
    }
}
