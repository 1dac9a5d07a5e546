/*
 * Holds one license volume figure, made of a type label, a period and a count, as settable data
 * for display.
 */
namespace SolveRia
{
    public class LicenseGraphicVolumeModel
    {
        public LicenseGraphicVolumeModel(string licenseType, string Period, int volume)
        {
            LicenseType = licenseType;
            this.Period = Period;
            Volume = volume;
        }

        public string LicenseType { get; set; }
        public string Period { get; set; }
        public int Volume { get; set; }

    }
}
