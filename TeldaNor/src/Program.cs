/*
 * Loads an .eml or .msg email, converts its HTML body with FileConverter and reports everything on
 * standard output. Progress reports pass through SendMessage as prefixed lines, and the conversion
 * result is printed last as a single RESULT: line.
 */
using CEActFileConverter;
using CEActFileConverter.Settings;
using CECommon;
using CECommon.Structures;

namespace TeldaNor;

public class Program
{

    private static void Main(string[] args)
    {
        new LicenseHandler().LoadAsposeLicenses();
        // The extension is lower-cased, so "A.MSG" also matches; any other extension throws before
        // conversion starts.
        var message = Path.GetExtension(args[0]).ToLower() switch
        {
            ".eml" => Aspose.Email.MailMessage.Load(args[0], new Aspose.Email.EmlLoadOptions()),
            ".msg" => Aspose.Email.MailMessage.Load(args[0], new Aspose.Email.MsgLoadOptions()),
            _ => throw new Exception("Unhandled message file type: " + args[0])
        };
        var outputPath = args[1];
        new LicenseHandler().LoadAsposeLicenses();

        var progress = new ConsoleProgress<ProgressMessage>(SendMessage);
        // args[3] must parse as an integer and args[2] as true or false, otherwise Parse throws.
        var fileConverter = new FileConverter(progress, int.Parse(args[3]), CancellationToken.None);
        // A fifth argument names an XML settings file; with four arguments, default settings are
        // used.
        var settings =  args.Length > 4
            ? ObjectXmlSerializer.DeSerializeObjectFromFile<ConvertSettings>(args[4])
            : new ConvertSettings();
        var result = fileConverter.ConvertHtmlBody(message, outputPath, settings, bool.Parse(args[2]));

        message.Dispose();
        Console.WriteLine("RESULT:" + string.Join("|", result));
    }

    private static void SendMessage(ProgressMessage message)
    {
        // ReSharper disable once SwitchStatementHandlesSomeKnownEnumValuesWithDefault
        switch (message.Type)
        {
            // Progress types not listed here print nothing.
            case ProgressTypes.Message:
                Console.WriteLine("MSG:" + message.Text);
                break;
            case ProgressTypes.Block:
                Console.WriteLine("BLOCK:" + message.Text);
                break;
            case ProgressTypes.Error:
                Console.WriteLine("ERR:" + message.Text);
                break;
        }
    }
}
