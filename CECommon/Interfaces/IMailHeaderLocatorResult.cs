using CECommon.Structures;

namespace CECommon.Interfaces
{
    /// <summary>
    /// The address block found in one document: the mail address and the name lines.
    /// </summary>
    public interface IMailHeaderLocatorResult
    {
        IAlternative MailAddress { get; }

        IAlternative NamePart1 { get; }

        IAlternative NamePart2 { get; }

        IAlternative NamePart3 { get; }

        IAlternative NamePart4 { get; }

        IAlternative NamePart5 { get; }

        string FileNameFull { get; set; }

        WorkflowDocument Document { get; set; }
    }
}
