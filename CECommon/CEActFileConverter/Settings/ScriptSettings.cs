namespace CEActFileConverter.Settings
{
    /// <summary>
    /// Conversion by a conversion script.
    /// </summary>
    public class ScriptSettings : TypeSettings
    {
        /// <summary>
        /// The script's class in the folder Conversion.
        /// </summary>
        public string ScriptClass { get; set; }
    }
}
