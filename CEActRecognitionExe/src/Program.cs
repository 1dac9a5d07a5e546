using CECommon.Ext;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CECommon.Structures;
using CEActRecognition;
using Newtonsoft.Json;
using CEActRecognition.Settings;
using System.IO;
using CECommon;
using Aspose.BarCode;
using CECommon.Imaging;

namespace CEActRecognitionExe
{
  /// <summary>
  /// Runs the OCR reconnition engine in a separate PROCESS so that if something goes wrong then the act recognition can
  /// continue to the next process. Prevents memory leaks.
  /// Called by EventCapture.CEActRecognition.SubProcessRecognizer
  /// </summary>
  public class Program
  {
    /// <summary>
    /// Prefix for all messages that are sent via the console back to the main thread.
    /// Ensures that the main process picks up all messages regardless of which process actually sent the message.
    /// </summary>
    private static string _processPrefex;

    static void Main(string[] args)
    {
      // Every console message carries this prefix, so it needs args[5] and must be set before the
      // recognizer can report progress.
      _processPrefex = "P" + args[5] + ": ";

      //Cancel token source provided to allow request for the process to stop.
      CancellationTokenSource cts = new CancellationTokenSource();
      //Cancel token provided to process so it can stop itself at any time
      CancellationToken ct = cts.Token;

      // The licences are loaded before any Aspose call is made.
      new Aspose.BarCode.License().SetLicense("Aspose.Total.NET.lic");
      new Aspose.Pdf.License().SetLicense("Aspose.Total.NET.lic");

      //Args[0] = file path
      //Args[1] = settings path
      //Args[2] = OCR confidence
      //Args[3] = Action
      //Args[4] = Pages to process
      //Args[5] = process number

      var fileToRecognized = args[0];
      // The "_temp" name check decides which output naming and clean-up branch runs further down.
      var forceDebug = Path.GetFileName(fileToRecognized).Contains("_temp");
      
      // Pages arrive pipe-separated, so "1|3|4" becomes [1, 3, 4]. An empty or non-numeric entry
      // makes Int32.Parse throw.
      List<int> pages = args[4].Split('|').Select(p => Int32.Parse(p)).ToList();
      var recognizer = new Recognizer(
        new ConsoleProgress<ProgressMessage>((data) => { SendMessage(data); }), //Print progress messages to the console so that the main result can be picked up.
        Int32.Parse(args[2]),
        ct);

      OcrResult result = null;
      switch ((Actions)Int32.Parse(args[3]))
      {
        case Actions.CreateSearchableDocument:
          var settings = ObjectXmlSerializer.DeSerializeObjectFromFile<OcrSettings>(args[1]);
          // The searchable PDF answer goes out only on this "RESULT:" console line. The result
          // object stays null, so the .orf written below serializes null.
          Console.WriteLine("RESULT:" + recognizer.CreateSearchablePdf(fileToRecognized, settings));
          break;
        case Actions.FullOcr:
          settings = ObjectXmlSerializer.DeSerializeObjectFromFile<OcrSettings>(args[1]);
          settings.OcrEngineSettings.MaxProcessors = 1; //Must only use a single process at a time to prevent recursive processing.
          result = recognizer.PerformOcr(fileToRecognized, settings, pages, null, null, true)
            .First(); //Should only ever return 1 file result.
          break;
        case Actions.Barcode:
          BarcodeSettings barcodeSettings = ObjectXmlSerializer.DeSerializeObjectFromFile<BarcodeSettings>(args[1]);
          barcodeSettings.BarcodeEngineSettings.Types.RemoveAt(0);
          barcodeSettings.BarcodeEngineSettings.MaxProcessors = 1; //Must only use a single process at a time to prevent recursive processing.
          result = recognizer.PerformBarcode(fileToRecognized, barcodeSettings, pages, null, null)
            .First(); //Should only ever return 1 file result.
          break;
      }

      // PreserveReferencesHandling writes $id/$ref so that shared objects keep their identity.
      // TypeNameHandling.Auto writes $type where a value's runtime type differs from its declared
      // type. The reader of the .orf needs matching settings to rebuild the result.
      var serializer = new JsonSerializer
      {
        ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
        PreserveReferencesHandling = PreserveReferencesHandling.Objects,
        DefaultValueHandling = DefaultValueHandling.Ignore,
        ContractResolver = new WritablePropertiesOnlyResolver(),
        TypeNameHandling = TypeNameHandling.Auto,
        ObjectCreationHandling = ObjectCreationHandling.Replace
      };

      // A name containing "_temp" gets its result beside it as name + ".orf", and the input file
      // is then deleted. Other names get name + "_temp" + process number, then ".pdf" for a ".pdf"
      // input, then ".orf". For example, "doc.pdf" in process 2 gives "doc.pdf_temp2.pdf.orf".
      if (forceDebug)
      {
        using (StreamWriter sw = new StreamWriter(fileToRecognized + ".orf"))
        using (JsonWriter writer = new JsonTextWriter(sw))
        {
          serializer.Serialize(writer, result);
        }

        File.Delete(fileToRecognized);
      }
      else
      {
        using StreamWriter sw = new StreamWriter(fileToRecognized + "_temp" + Int32.Parse(args[5]).ToString() + (Path.GetExtension(fileToRecognized).Equals(".pdf") ? ".pdf" : "") + ".orf");
        using (JsonWriter writer = new JsonTextWriter(sw))
        {
          serializer.Serialize(writer, result);
        }
      }

      //If the process was passed details of an expression xml then it was stored in a temp location and should be deleted now.
      if (Path.GetExtension(args[1]).Equals(".xml", StringComparison.InvariantCultureIgnoreCase))
      {
        File.Delete(args[1]);
      }
    }

    /// <summary>
    /// Each progress type maps to a fixed console tag that the caller reads. Any other type throws
    /// and ends this process.
    /// </summary>
    private static void SendMessage(ProgressMessage message)
    {
      switch (message.Type)
      {
        case ProgressTypes.Message:
          Console.WriteLine("MSG:" + _processPrefex + message.Text);
          break;
        case ProgressTypes.Blocked:
          Console.WriteLine("BLOCK:" + _processPrefex + message.Text);
          break;
        case ProgressTypes.Error:
          Console.WriteLine("ERR:" + _processPrefex + message.Text);
          break;
        case ProgressTypes.Information:
          Console.WriteLine("INF:" + _processPrefex + message.Text);
          break;
        default:
          throw new Exception("Unhandled process message type: " + message.Type.ToString());
      }
    }
  }
}
