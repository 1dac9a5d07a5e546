using System.Globalization;
using System.Net.Http;
using CECommon.Interfaces;
using CECommon.Structures;
using VeltaRio.Settings.ExtractionTypes;

namespace VeltaRio.Settings.Locators
{
    /// <summary>
    /// Asks a signature detection service (HostAddress) whether a document is signed: the file is
    /// posted to it and its answer is the confidence (0..1) that a signature is there. The value
    /// "true" is returned when that reaches ConfidenceLevel, else "false".
    /// </summary>
    [Serializable]
    public class SignatureLocator : BaseLocator
    {
        public override LocatorTypes LocatorType => LocatorTypes.Signature;

        public string HostAddress { get; set; }

        /// <summary>
        /// Longest wait for the service, milliseconds.
        /// </summary>
        public int MaxTimeOut { get; set; } = 30000;

        /// <summary>
        /// How long the service keeps a document, milliseconds.
        /// </summary>
        public int TimeToLive { get; set; } = 1800000;

        public double ConfidenceLevel { get; set; } = 0.5;

        public override List<IAlternative> Execute(List<string> targetText, List<WorkflowDocument> docs, int processId, IProgress<ProgressMessage> progress, CancellationToken ct, bool ignorePageRestrictions = false, string? fileCriteria = ".*", IDocumentProcess? docProcess = null, bool stopOnFirst = false)
        {
            progress?.Report(new ProgressMessage("Executing signature locator: " + Name, processId, ProgressTypes.Verbose));
            List<IAlternative> alternatives = new List<IAlternative>();
            using HttpClient client = new HttpClient { Timeout = TimeSpan.FromMilliseconds(MaxTimeOut) };
            foreach (WorkflowDocument doc in MatchingDocuments(docs, fileCriteria))
            {
                using MultipartFormDataContent content = new MultipartFormDataContent
                {
                    { new ByteArrayContent(File.ReadAllBytes(doc.StoredFullName)), "file", Path.GetFileName(doc.StoredFullName) },
                    { new StringContent(TimeToLive.ToString(CultureInfo.InvariantCulture)), "ttl" }
                };
                HttpResponseMessage response = client.PostAsync(HostAddress, content, ct).Result.EnsureSuccessStatusCode();
                double confidence = double.Parse(response.Content.ReadAsStringAsync(ct).Result.Trim(), CultureInfo.InvariantCulture);
                alternatives.Add(new Alternative { Value = (confidence >= ConfidenceLevel).ToString().ToLowerInvariant(), Confidence = (int)(confidence * 100), FileNameFull = doc.StoredFullName });
            }
            return alternatives;
        }
    }
}
