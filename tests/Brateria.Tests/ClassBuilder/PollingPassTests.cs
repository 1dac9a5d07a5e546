using System.Diagnostics;
using System.Xml;
using CECommon.Structures;
using CEImport.Settings;
using VeltaRio.Settings.ExtractionTypes;
using Xunit;

namespace Brateria.Tests.ClassBuilder
{
    /// <summary>
    /// Tests in the "Database" collection run one after another, so clearing the shared test
    /// database here cannot overlap another test that uses it.
    /// </summary>
    [Collection("Database")]
    public class PollingPassTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each run gets its own temporary folder, and
        /// Dispose deletes it with the logs, model and training data written into it.
        /// </summary>
        private readonly string folder = Directory.CreateTempSubdirectory("polling").FullName;

        public void Dispose() => Directory.Delete(folder, true);

        [Fact]
        public void OnePassTrainsEachClassLocatorAndStopEndsTheLoop()
        {
            string training = Path.Combine(folder, "training");
            // Two subfolders, each holding one PDF, make up the training folder; the log check
            // below expects "Orders" among the categories added.
            TrainerTests.Pdf(Path.Combine(training, "Invoices", "i1.pdf"), "Invoice 1001");
            TrainerTests.Pdf(Path.Combine(training, "Orders", "o1.pdf"), "Purchase order 77");
            var xml = new XmlDocument();
            xml.LoadXml($"<CEBaseSettings><LoggingSettings><Enabled>true</Enabled><LogFolder>{folder}/logs</LogFolder><ProgressType>Normal</ProgressType></LoggingSettings>" +
                $"<LicenseSettings><ActivatedLicenseFile>{folder}/brateria.lic</ActivatedLicenseFile></LicenseSettings><ClassLocators /></CEBaseSettings>");
            var locator = new ClassLocator { Name = "Documents", ModelTrainingFolder = training, ModelFileName = Path.Combine(folder, "model.ocm") };
            xml.DocumentElement["ClassLocators"].AppendChild(locator.SaveToXml(xml));
            xml.Save(Path.Combine(folder, "config.xml"));
            // The doubled braces are literal braces in the interpolated string, so the file reads
            // {"ConnectionStrings":{"0":{"global":"…"}}}, with the encrypted connection string as
            // the innermost value.
            File.WriteAllText(Path.Combine(folder, "brateria.appsettings.json"),
                $"{{\"ConnectionStrings\":{{\"0\":{{\"global\":\"{TestDatabase.Encrypt(TestDatabase.ConnectionString, "PASS_PHRASE_PLACEHOLDER")}\"}}}}}}");
            Services service;
            using (var context = TestDatabase.Open(clear: true))
            {
                // An active project of another service type sits beside the import project; the
                // "Loaded configuration file" check shows that the pass read the import project's
                // config.xml.
                context.Projects.Add(new CEStructures.Projects { IsActive = true, ServiceType = ServiceTypes.Monitor, ConfigFileName = "other.xml" });
                context.Projects.Add(new CEStructures.Projects { IsActive = true, ServiceType = ServiceTypes.Import, ConfigFileName = Path.Combine(folder, "config.xml") });
                // ServiceIndex 7 matches the "7" passed to the child process and the svc_7_ log
                // file names; PollingInterval 1 shows up as "Next polling starting in 1 seconds".
                context.Services.Add(service = new Services { HostName = LicenseSettings.ServerName, ServiceIndex = 7, ServiceType = ServiceTypes.Import, PollingInterval = 1 });
                context.SaveChanges();
            }

            // Working in the folder lets the child find brateria.appsettings.json;
            // DOTNET_HOST_PATH, when set, names the dotnet host to use, else "dotnet" is looked up
            // on the path.
            var start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet") { WorkingDirectory = folder, RedirectStandardOutput = true, RedirectStandardError = true };
            start.ArgumentList.Add("exec");
            start.ArgumentList.Add(typeof(PollingPass).Assembly.Location);
            start.ArgumentList.Add("7");
            using Process pass = Process.Start(start);
            // The collected output goes into each failing assertion's message, so a failure shows
            // what the pass printed.
            string output = pass.StandardOutput.ReadToEnd() + pass.StandardError.ReadToEnd();
            Assert.True(pass.WaitForExit(120000), output);

            Assert.True(pass.ExitCode == 0, output);
            Assert.True(File.Exists(Path.Combine(folder, "model.ocm")), output);
            Assert.True(File.Exists(Path.Combine(training, "TrainingData.otd")), output);
            // One log file a day: a pass across midnight writes two.
            string log = string.Concat(Directory.GetFiles(Path.Combine(folder, "logs", LicenseSettings.ServerName), $"svc_7_{LicenseSettings.ServerName}_*.txt",
                SearchOption.AllDirectories).Order().Select(File.ReadAllText));
            Assert.Contains($"Loaded configuration file: {folder}/config.xml", log);
            // Nothing writes brateria.lic, so a licence validation error is expected while the
            // pass still runs.
            Assert.Contains("Error validating license: Could not find file", log);
            Assert.Contains("Adding new category: Orders", log);
            Assert.Contains("Next polling starting in 1 seconds", log);
            Assert.Contains("Polling aborted", log);
            using (var context = TestDatabase.Open())
                Assert.Equal(ServiceStates.Unknown, context.Services.Single(p => p.Id == service.Id).State);
        }
    }
}
