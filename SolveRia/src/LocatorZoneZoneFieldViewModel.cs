/*
 * Wraps a plain zone of a zone locator template and adds nothing to the base item view model
 * beyond setting its Type to Zone.
 */
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;
using System.Collections.Generic;

namespace SolveRia
{
    public class LocatorZoneZoneFieldViewModel : LocatorZoneItemViewModel
    {
        public LocatorZoneZoneFieldViewModel(int imgWidth, int imgHeight, CECommon.Interfaces.IZoneLocatorItem field, List<CECommon.Interfaces.IZoneLocatorItem> fields, string srcFile, ZoneLocatorTemplateDialogViewModel parent)
            : base(imgWidth, imgHeight, field, fields, srcFile, parent)
        {
            Type = CECommon.Interfaces.ZoneLocatorFieldTypes.Zone;
        }
    }
}
