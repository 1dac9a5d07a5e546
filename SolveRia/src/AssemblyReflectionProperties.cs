/*
 * Reads the runtime version an assembly image targets through a reflection-only load, leaving
 * RuntimeVersion unchanged when loading fails.
 */
using System.Reflection;

namespace SolveRia;

public class AssemblyReflectionProperties
{
    public void Load(string displayName)
    {
        try
        {
            var assembly = Assembly.ReflectionOnlyLoad(displayName);
            RuntimeVersion = assembly.ImageRuntimeVersion;
        }
        catch { };
    }
    public string RuntimeVersion { get; set; }
}
