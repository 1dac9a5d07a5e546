using System;
using System.Diagnostics;

namespace CECommon.Ext
{
    /// <summary>
    /// Runs an external command-line program (tesseract, pdftoppm) and returns what it printed.
    /// </summary>
    public static class ExternalTool
    {
        /// <summary>
        /// Throws when the program ends with a non-zero exit code, with what it printed on its
        /// error output.
        /// </summary>
        public static string Run(string program, params string[] arguments)
        {
            using (Process process = Process.Start(new ProcessStartInfo(program, arguments) { RedirectStandardOutput = true, RedirectStandardError = true }))
            {
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new Exception(program + " failed (exit code " + process.ExitCode + "): " + error.Result);
                return output;
            }
        }
    }
}
