using System;
using System.Runtime.InteropServices;

namespace CEClassBuilder
{
    class FloatingPointHelper
    {
        /// <summary>
        /// Binds _fpreset from the Universal C Runtime, using the cdecl convention it expects.
        /// </summary>
        [DllImport("api-ms-win-crt-runtime-l1-1-0.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_fpreset")]
        public static extern int _fpreset();

        /// <summary>
        /// The Universal C Runtime is Windows': elsewhere there is no _fpreset to call.
        /// </summary>
        public static void Reset()
        {
            if (OperatingSystem.IsWindows())
                _fpreset();
        }
    }
}
