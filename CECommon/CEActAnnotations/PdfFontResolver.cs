/*
 * Lets PDFsharp draw text when it finds no font of its own: Register installs one fallback
 * resolver for the whole process, ResolveTypeface maps every request to one face, and GetFont
 * loads that face's file.
 */
using System;
using System.IO;
using System.Linq;
using PdfSharp.Fonts;

namespace CEActAnnotations
{
    /// <summary>
    /// Gives PDFsharp the first sans-serif font file found on the machine for any typeface it
    /// cannot find itself (on Linux it finds none).
    /// </summary>
    internal class PdfFontResolver : IFontResolver
    {
        /// <summary>
        /// Tried in this order and the first existing file wins, so the Linux paths come before the
        /// Windows fonts folder.
        /// </summary>
        private static readonly string[] FontFiles =
        {
            "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf",
            "/usr/share/fonts/truetype/liberation/LiberationSans-Regular.ttf",
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "arial.ttf")
        };

        private static readonly object registerLock = new object();

        public static void Register()
        {
            lock (registerLock)
            {
                // The lock and null check install the resolver once, even when several threads
                // draw at the same time.
                if (GlobalFontSettings.FallbackFontResolver == null)
                    GlobalFontSettings.FallbackFontResolver = new PdfFontResolver();
            }
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
        {
            // Bold and italic are ignored, so every style shares one font file.
            return new FontResolverInfo("Sans");
        }

        public byte[] GetFont(string faceName)
        {
            // When no listed file exists, this throws, naming every path it tried.
            return File.ReadAllBytes(FontFiles.FirstOrDefault(File.Exists) ?? throw new FileNotFoundException("No font file found: " + string.Join(", ", FontFiles)));
        }
    }
}
