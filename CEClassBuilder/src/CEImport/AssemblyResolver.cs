/*
 * Answers assembly-resolve requests by simple name: two names get the assembly that contains a
 * known type, and any other name is logged to the console and gets null.
 */
using System;
using System.Reflection;

namespace CEImport
{
    public static class AssemblyResolver
    {
        public static Assembly CurrentDomain_AssemblyResolve(Object sender, ResolveEventArgs args)
        {
            // Version, culture and key in the requested name are ignored.
            switch (new AssemblyName(args.Name).Name)
            {
                case "CECommon":
                    return typeof(CECommon.Global).Assembly;

                case "CEScriptObjects":
                    return typeof(CEScriptObjects.ActivityPluginBase).Assembly;

                default:
                    Console.WriteLine("Missing assembly: " + new AssemblyName(args.Name).Name);
                    break;
            }
            return null;
        }
    }
}
