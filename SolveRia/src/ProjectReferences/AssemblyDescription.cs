/*
 * Reads the name parts of an assembly in the cache from its display name, then asks the assembly
 * cache for the file path of that same display name.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace SolveRia.ProjectReferences
{
    /// <summary>
    /// Name, version, culture, public key token (its text), processor architecture and file of an
    /// assembly of the Windows assembly cache, read from its display name.
    /// </summary>
    public class AssemblyDescription
    {
        public AssemblyDescription(IAssemblyName assemblyName)
        {
            // Buffer size in characters; GetDisplayName reads it and updates it through ref.
            uint length = 1024;
            var displayName = new StringBuilder((int)length);
            // ASM_DISPLAYF_VERSION | CULTURE | PUBLIC_KEY_TOKEN | PROCESSORARCHITECTURE
            Marshal.ThrowExceptionForHR(assemblyName.GetDisplayName(displayName, ref length, 0x1 | 0x2 | 0x4 | 0x20));
            string[] parts = displayName.ToString().Split(',').Select(p => p.Trim()).ToArray();
            Name = parts[0];
            Version = Part(parts, "Version");
            Culture = Part(parts, "Culture");
            // A missing token gives an empty array, not null.
            PublicKeyToken = Encoding.Default.GetBytes(Part(parts, "PublicKeyToken") ?? "");
            ProcessorArchitecture = Part(parts, "processorArchitecture");

            var info = new ASSEMBLY_INFO { cbAssemblyInfo = (uint)Marshal.SizeOf<ASSEMBLY_INFO>(), cchBuf = 1024 };
            // cchBuf counts UTF-16 characters, so the buffer takes two bytes for each one.
            info.pszCurrentAssemblyPathBuf = Marshal.AllocHGlobal((int)info.cchBuf * 2);
            try
            {
                Marshal.ThrowExceptionForHR(FusionImports.CreateAssemblyCache(out IAssemblyCache cache, 0));
                Marshal.ThrowExceptionForHR(cache.QueryAssemblyInfo(0, displayName.ToString(), ref info));
                Path = Marshal.PtrToStringUni(info.pszCurrentAssemblyPathBuf);
            }
            finally
            {
                // Freed even when creating the cache or the query throws.
                Marshal.FreeHGlobal(info.pszCurrentAssemblyPathBuf);
            }
        }

        public string Name { get; }
        public string Version { get; }
        public string Culture { get; }
        public byte[] PublicKeyToken { get; }
        public string ProcessorArchitecture { get; }
        public string Path { get; }

        private static string Part(string[] parts, string key)
        {
            // Takes the first part that starts with the key and "=", in any letter case, and
            // returns the text after the "=".
            return parts.Where(p => p.StartsWith(key + "=", StringComparison.OrdinalIgnoreCase)).Select(p => p.Substring(key.Length + 1)).FirstOrDefault();
        }
    }
}
