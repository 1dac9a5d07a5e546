/*
 * Holds one document's address block as the mail header locator fills it: the address, the ordered
 * name parts, and NamePart1 to NamePart5 as positional views onto NameParts that are null where
 * fewer parts exist, so merged or capped parts leave the later ones null.
 */
using CECommon.Interfaces;
using CECommon.Structures;

namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// The address block of one document.
    /// </summary>
    [Serializable]
    public class MailHeaderLocatorResult : IMailHeaderLocatorResult
    {
        public IAlternative MailAddress { get; set; }

        public List<IAlternative> NameParts { get; set; } = new List<IAlternative>();

        public IAlternative NamePart1 => NameParts.ElementAtOrDefault(0);

        public IAlternative NamePart2 => NameParts.ElementAtOrDefault(1);

        public IAlternative NamePart3 => NameParts.ElementAtOrDefault(2);

        public IAlternative NamePart4 => NameParts.ElementAtOrDefault(3);

        public IAlternative NamePart5 => NameParts.ElementAtOrDefault(4);

        public string FileNameFull { get; set; }

        public string FileName => Path.GetFileName(FileNameFull);

        public WorkflowDocument Document { get; set; }
    }
}
