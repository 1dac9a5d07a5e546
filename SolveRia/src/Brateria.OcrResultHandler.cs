/*
 * Reads and writes a list of OCR results as JSON in a side file named after the source file with
 * ".orf" appended. LoadOcrResults either deletes that side file or deserializes it, depending on
 * its flag. StoreOcrResults overwrites it with the results of a workflow document's first media
 * entry. Both methods use identical serializer settings, so the "$id"/"$ref" markers and type
 * names written by one are read back by the other; a settings change in one must be made in the
 * other too.
 */
using CECommon;
using CECommon.Structures;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SolveRia
{
    public static class OcrResultHandler
    {
        /// <summary>
        /// Returns an empty list when no side file exists, and also when savePreviousOcr is false,
        /// in which case any existing side file is deleted first.
        /// </summary>
        public static List<OcrResult> LoadOcrResults(string testFile, bool savePreviousOcr)
        {
            List<OcrResult> ocrResults = new List<OcrResult>();
            string fileFolder = Path.GetDirectoryName(testFile);
            DirectoryInfo di = new DirectoryInfo(fileFolder);
            // The file name is passed as a search pattern in the source file's folder; for
            // example, "C:\scan\a.tif" looks for "a.tif.orf" in "C:\scan".
            FileSystemInfo fi = di.GetFileSystemInfos(Path.GetFileName(testFile) + ".orf").FirstOrDefault();
            if (fi != null)
            {
                if (!savePreviousOcr)
                {
                    fi.Delete();
                }
                else
                {
                    using (StreamReader sr = new StreamReader(fi.FullName))
                    {
                        using (JsonTextReader reader = new JsonTextReader(sr))
                        {
                            // Objects preserve references so shared instances come back as one
                            // object, Auto type names restore derived types, and Replace makes
                            // deserialized collections replace constructor-created ones instead of
                            // being appended to.
                            ocrResults = new JsonSerializer()
                            {
                                ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
                                PreserveReferencesHandling = PreserveReferencesHandling.Objects,
                                DefaultValueHandling = DefaultValueHandling.Ignore,
                                ContractResolver = new WritablePropertiesOnlyResolver(),
                                TypeNameHandling = TypeNameHandling.Auto,
                                ObjectCreationHandling = ObjectCreationHandling.Replace
                            }
                                            .Deserialize<List<OcrResult>>(reader);

                        }
                    }
                }
            }
            return ocrResults;
        }

        public static void StoreOcrResults(WorkflowDocument wfd)
        {
            // Media must hold at least one entry, or this index throws.
            string filenameBase = wfd.Media[0].FileName;
            // File.Delete does not throw when the file is absent, so the first store also works.
            File.Delete(filenameBase + ".orf");
            using (StreamWriter sw = new StreamWriter(filenameBase + ".orf"))
            {
                using (JsonTextWriter writer = new JsonTextWriter(sw))
                {
                    JsonSerializer serializer = new JsonSerializer()
                    {
                        ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
                        PreserveReferencesHandling = PreserveReferencesHandling.Objects,
                        DefaultValueHandling = DefaultValueHandling.Ignore,
                        ContractResolver = new WritablePropertiesOnlyResolver(),
                        TypeNameHandling = TypeNameHandling.Auto,
                        ObjectCreationHandling = ObjectCreationHandling.Replace
                    };
                    serializer.Serialize(writer, wfd.Media[0].OcrResults);
                }

            }
        }

    }
}
