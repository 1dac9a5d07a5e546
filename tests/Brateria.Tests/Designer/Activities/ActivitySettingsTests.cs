/*
 * Checks that each activity settings profile, a local database and a dictionary come back from a
 * configuration save and load with all their saved properties intact. Fill gives every writable
 * property a non-default value, going down into nested objects and empty generic lists, so any
 * property lost on the way shows up as a difference. The filled objects are put into the static
 * profile and dataset lists and saved, then the lists are emptied and the file is loaded again.
 * Xml turns each object into its serialized text so that saved and loaded pairs can be compared as
 * strings.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Serialization;
using CECommon.Settings;
using CECommon.Structures;
using CEImport.Settings;
using VeltaRio.Settings;
using VeltaRio.Settings.Databases;
using VeltaRio.Settings.ExtractionTypes;
using Xunit;

namespace Brateria.Tests.Designer.Activities
{
    [Collection("Configuration")]
    public class ActivitySettingsTests
    {
        [Fact]
        public void EachActivityProfileAndDatasetSavesAndLoadsBackWithTheConfiguration()
        {
            // Each entry keeps a getter instead of the list itself, so after loading the list is
            // read again from ProfilesCollection, whatever instance the load leaves there.
            var profiles = new (Func<List<SettingsProfile>> list, SettingsProfile profile)[]
            {
                (() => ProfilesCollection.ArchiveSettingsImportedProfiles, new CEActArchive.Settings.ArchiveSettingsImported()),
                (() => ProfilesCollection.ArchiveSettingsErrorProfiles, new CEActArchive.Settings.ArchiveSettingsError()),
                (() => ProfilesCollection.OutgoingMailSettingsProfiles, new CEActMailNotification.Settings.OutgoingMailSettings()),
                (() => ProfilesCollection.EmailNotificationSettingsErrorOtherProfiles, new CEActMailNotification.Settings.EmailNotificationSettingsErrorOther()),
                (() => ProfilesCollection.TextAnnotationSettingsProfiles, new CEActAnnotations.Settings.TextAnnotationSettings()),
                (() => ProfilesCollection.BarcodeAnnotationSettingsProfiles, new CEActAnnotations.Settings.BarcodeAnnotationSettings()),
                (() => ProfilesCollection.ZoneSelectionSettingsProfiles, new CEActZoneSelection.Settings.ZoneSelectionSettings()),
                (() => ProfilesCollection.DocReviewSettingsProfiles, new CEActDocReview.Settings.DocReviewSettings()),
                (() => ProfilesCollection.FileInsertionSettingsProfiles, new CEActFileInsertion.Settings.FileInsertionSettings()),
                (() => ProfilesCollection.StufImportSettingsProfiles, new CEActStuf.Settings.StufImportSettings()),
                (() => ProfilesCollection.StufExportSettingsProfiles, new CEActStuf.Settings.StufExportSettings()),
                (() => ProfilesCollection.MipSettingsProfiles, new CEActMip.Settings.MipSettings()),
                (() => ProfilesCollection.PackageSettingsProfiles, new CEActPackaging.Settings.PackageSettings()),
                (() => ProfilesCollection.SortSettingsProfiles, new CEActSort.Settings.SortSettings()),
                (() => ProfilesCollection.SeparationSettingsProfiles, new CEActSeparation.Settings.SeparationSettings()),
                (() => ProfilesCollection.MergeSettingsProfiles, new CEActMerge.Settings.MergeSettings()),
                (() => ProfilesCollection.DupRemovalSettingsProfiles, new CEActDuplicateRemoval.Settings.DupRemovalSettings()),
                (() => ProfilesCollection.RemovalSettingsProfiles, new CEActRemoval.Settings.RemovalSettings()),
                (() => ProfilesCollection.ZoneRemovalSettingsProfiles, new CEActZoneRemoval.Settings.ZoneRemovalSettings()),
                (() => ProfilesCollection.RoutingSettingsProfiles, new CEActRouting.Settings.RoutingSettings()),
                (() => ProfilesCollection.BatchSplittingSettingsProfiles, new CEActBatchSplitting.Settings.BatchSplittingSettings()),
                (() => ProfilesCollection.BatchMergingSettingsProfiles, new CEActBatchMerging.Settings.BatchMergingSettings()),
                (() => ProfilesCollection.FlowConditionSettingsProfiles, new CEActCondition.Settings.FlowConditionSettings()),
                (() => ProfilesCollection.ExportGeneralProfiles, new CEActExport.Settings.ExportSettings()),
                (() => ProfilesCollection.ExportExtInfoProfiles, new CEActExtInfoExport.Settings.ExtInfoExportSettings()),
                (() => ProfilesCollection.ExportKcProfiles, new CEConnectorKC.Settings.ExportSettings()),
                (() => ProfilesCollection.KcAuthenticationProfiles, new CEConnectorKC.Settings.AuthenticationSettings()),
                (() => ProfilesCollection.DossierManagerAuthenticationProfiles, new CEActDossierManager.Settings.AuthenticationSettings()),
                (() => ProfilesCollection.RecognitionSettingsProfiles, new CEActRecognition.Settings.RecognitionSettings()),
                (() => ProfilesCollection.OcrZoneSettingsProfiles, new CEActRecognition.Settings.OcrZoneSettings()),
                (() => ProfilesCollection.IcrSettingsProfiles, new CEActRecognition.Settings.IcrSettings()),
                (() => ProfilesCollection.OmrSettingsProfiles, new CEActRecognition.Settings.OmrSettings()),
                (() => ProfilesCollection.BarcodeSettingsProfiles, new CEActRecognition.Settings.BarcodeSettings()),
                (() => ProfilesCollection.BarcodeZoneSettingsProfiles, new CEActRecognition.Settings.BarcodeZoneSettings()),
                (() => ProfilesCollection.PdfExportSettingsProfiles, new CEActRecognition.Settings.PdfExportSettings()),
                (() => ProfilesCollection.ImageCleanupSettingsProfiles, new CEActImageCleanup.Settings.CleanupSettings()),
                (() => ProfilesCollection.ImageCleanupAdvancedSettingsProfiles, new CEActImageCleanup.Settings.CleanupAdvancedSettings()),
                (() => ProfilesCollection.ConvertSettingsProfiles, new CEActFileConverter.Settings.ConvertSettings()),
                (() => ProfilesCollection.TifCompressionSettingsProfiles, new CEActFileConverter.Settings.TifCompressionSettings()),
                (() => ProfilesCollection.JpegCompressionSettingsProfiles, new CEActFileConverter.Settings.JpegCompressionSettings()),
            };
            // The field carries one substitution from the start. Fill leaves non-empty lists as
            // they are, so this entry is saved exactly as given and is checked by its key at the
            // end.
            var database = new LocalDatabase { FieldSettings = { new LocalDatabaseField { Substitutions = { new KeyValuePair<string, string>("0", "O") } } } };
            // Fill changes the objects in place and returns them, so saved holds the very
            // instances added to the lists below. Its order (profiles, then the database, then the
            // dictionary) matches the order in which loaded is gathered for the pairwise
            // comparison.
            var saved = profiles.Select(p => Fill(p.profile)).Concat(new object[] { Fill(database), Fill(new CECommon.Structures.Dictionary()) }).ToList();
            foreach (var (list, profile) in profiles)
                list().Add(profile);
            DatabasesCollection.LocalDatabases = new List<BaseDataset> { database };
            // saved.Last() is the filled dictionary.
            DatabasesCollection.Dictionaries = new List<BaseDataset> { (BaseDataset)saved.Last() };
            string file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "config.xml");
            new CEBaseSettings().SaveToXml(file);
            // Emptying every profile list and nulling the dataset lists means the loaded objects
            // can only come from the file.
            profiles.ToList().ForEach(p => p.list().Clear());
            DatabasesCollection.LocalDatabases = DatabasesCollection.Dictionaries = null;

            new CEBaseSettings().LoadFromXml(file, false, false);

            var loaded = profiles.Select(p => (object)Assert.Single(p.list())).Concat(DatabasesCollection.LocalDatabases).Concat(DatabasesCollection.Dictionaries).ToList();
            // Zip pairs each saved object with its loaded counterpart by position.
            Assert.All(saved.Zip(loaded), p => Assert.Equal(Xml(p.First), Xml(p.Second)));
            // loaded[^2], the next-to-last item, is the local database, whose substitution must
            // keep its key 0.
            Assert.Contains("<Key>0</Key>", Xml(loaded[^2]));
        }

        /// <summary>
        /// Serializes the object under a Settings element into a fresh XmlDocument and returns its
        /// outer XML, so two objects compare equal when they serialize the same way.
        /// </summary>
        private static string Xml(object settings) => CECommon.SettingsLoader.SaveObject(new XmlDocument(), "Settings", settings).OuterXml;

        /// <summary>
        /// Gives every saved property of the object (and of the objects and list items it holds) a
        /// value that is not its default.
        /// </summary>
        private static object Fill(object item)
        {
            // Only properties with a public setter and no XmlIgnore attribute are filled.
            foreach (PropertyInfo property in item.GetType().GetProperties().Where(p => p.CanWrite && p.GetSetMethod() != null && !p.IsDefined(typeof(XmlIgnoreAttribute))))
            {
                Type type = property.PropertyType;
                object value = property.GetValue(item);
                // Strings become the property name plus 1, for example Name1, and bools become
                // true.
                if (type == typeof(string)) value = property.Name + "1";
                else if (type == typeof(bool)) value = true;
                else if (type == typeof(int) || type == typeof(float)) value = Convert.ChangeType(3, type);
                else if (type == typeof(Guid)) value = Guid.NewGuid();
                else if (type.IsEnum) value = Enum.GetValues(type).Cast<object>().Last();
                else if (value is IList list && type.IsGenericType && list.Count == 0)
                {
                    Type itemType = type.GetGenericArguments()[0];
                    // One item is added: "a" for strings, a new Guid for Guid items, null for
                    // interface item types, and otherwise a filled new instance. That instance is
                    // made without a constructor when the type has no parameterless one.
                    list.Add(itemType == typeof(string) ? "a" : itemType == typeof(Guid) ? Guid.NewGuid() : itemType.IsInterface ? null : Fill(itemType.GetConstructor(Type.EmptyTypes) == null ? RuntimeHelpers.GetUninitializedObject(itemType) : Activator.CreateInstance(itemType)));
                    // Removes the null added for an interface item type, so such lists stay empty.
                    list.Remove(null);
                }
                else if (value != null && !(value is IList)) Fill(value);
                // The value is written back; for nested objects and lists this is the same
                // instance that was just filled.
                property.SetValue(item, value);
            }
            return item;
        }
    }
}
