/*
 * Saves a whole configuration with CEBaseSettings and loads it back into emptied static
 * collections. It checks the projects, a workflow and its activities, and the link from the
 * workflow's first activity to an extraction activity. A second test runs the configuration's
 * Validate over a workflow whose activities point at extraction profiles. It expects an error for
 * an unknown profile Id and a warning for the default profile.
 */
using System.Threading;
using CEActRouting.Settings;
using CECommon;
using CECommon.Interfaces;
using CECommon.Settings;
using CECommon.Structures;
using CEImport.Settings;
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;
using Xunit;

namespace Brateria.Tests.Designer.Workflows
{
    [Collection("Projects")]
    public class ConfigurationTests : IDisposable
    {
        private readonly string folder = Directory.CreateTempSubdirectory("configuration").FullName;

        public void Dispose() => Directory.Delete(folder, true);

        [Fact]
        public void ProjectsAndWorkflowWithActivitiesSaveAndLoadBack()
        {
            var extraction = new SettingsProfile { Id = Guid.NewGuid(), Name = "Invoices" };
            ProfilesCollection.ExtractionSettingsProfiles = new List<SettingsProfile> { extraction };
            var workflow = new Workflow { Id = Guid.NewGuid(), Name = "Main", StoreBatchStates = true, ProcessTag1 = "tag" };
            // ActivitySettingsId ties the activity to the extraction profile. After loading,
            // SettingsName is that profile's name, "Invoices".
            var extract = new ActivityContainer { Name = "Extract", ActivityType = ActivityTypes.Extraction, ActivitySettingsId = extraction.Id, DesignPositionX = 20.5, DesignDetail = ActivityContainerBase.DesignDetails.Detailed };
            // A new Workflow already holds one activity, which loads back as Import. Its end point
            // links to the extraction activity by Id.
            workflow.Activities[0].EndPoints.Add(new WorkflowEndPoint { TargetId = extract.Id, Description = "next" });
            workflow.Activities.Add(extract);
            ProfilesCollection.WorkflowProfiles = new List<SettingsProfile> { workflow };
            ProjectsCollection.Projects = new List<Project> { new Project { Id = Guid.NewGuid(), Name = "Scan", Description = "d", ProjectPath = folder } };
            string file = Path.Combine(folder, "config.ocf");

            new CEBaseSettings().SaveToXml(file);
            // The lists are emptied before loading, so the values asserted below can only come
            // from the file.
            ProjectsCollection.Projects = new List<Project>();
            ProfilesCollection.WorkflowProfiles = new List<SettingsProfile>();
            new CEBaseSettings().LoadFromXml(file, true, false);

            Assert.Equal(("Scan", "d", folder), (ProjectsCollection.Projects.Single().Name, ProjectsCollection.Projects.Single().Description, ProjectsCollection.Projects.Single().ProjectPath));
            var loaded = (Workflow)ProfilesCollection.WorkflowProfiles.Single();
            Assert.Equal((workflow.Id, "Main", true, "tag"), (loaded.Id, loaded.Name, loaded.StoreBatchStates, loaded.ProcessTag1));
            // Activity order is kept: the import activity first, then the extraction.
            Assert.Equal(new[] { ActivityTypes.Import, ActivityTypes.Extraction }, loaded.Activities.Select(p => p.ActivityType));
            var loadedExtract = (ActivityContainer)loaded.Activities[1];
            Assert.Equal((extract.Id, "Invoices", 20.5, ActivityContainerBase.DesignDetails.Detailed), (loadedExtract.Id, loadedExtract.SettingsName, loadedExtract.DesignPositionX, loadedExtract.DesignDetail));
            Assert.Equal(extract.Id, loaded.Activities[0].SingleEndPoint.TargetId);
            Assert.True(loaded.HasEndPointActivity(loaded.Activities[0], loadedExtract));
            // HasEndPointActivity has a direction: the import points to the extraction, but not
            // the other way.
            Assert.False(loaded.HasEndPointActivity(loadedExtract, loaded.Activities[0]));
        }

        [Fact]
        public void ValidateReportsAnActivityWhoseProfileIsMissing()
        {
            ProfilesCollection.ExtractionSettingsProfiles = new List<SettingsProfile> { new SettingsProfile { Id = Guid.NewGuid(), Name = "Default", IsDefault = true } };
            // Extract refers to a new random Id that matches no profile. Extract2 refers to the
            // default extraction profile.
            var workflow = new Workflow { Name = "Main", Activities = new List<IActivityContainer>
            {
                new ActivityContainer { Name = "Extract", ActivityType = ActivityTypes.Extraction, ActivitySettingsId = Guid.NewGuid() },
                new ActivityContainer { Name = "Extract2", ActivityType = ActivityTypes.Extraction, ActivitySettingsId = ProfilesCollection.GetDefaultSettingsId(ActivityTypes.Extraction) }
            } };
            ProfilesCollection.WorkflowProfiles = new List<SettingsProfile> { workflow };
            LocatorsCollection.AllItems = new List<BaseLocator>();

            var results = new CEBaseSettings().Validate(CancellationToken.None);

            // Single() requires exactly one error and exactly one warning. The error names Extract
            // and is filed under the workflow "Main"; the warning names Extract2.
            var error = results.Single(p => p.Weight == ValidateResult.Weights.Error);
            Assert.Contains("'Extract'", error.ErrString);
            Assert.Equal(("Main", "Workflow"), (error.ObjectName, error.ObjectTypeString));
            Assert.Contains("'Extract2'", results.Single(p => p.Weight == ValidateResult.Weights.Warning).ErrString);
        }
    }
}
