namespace CECommon.Interfaces
{
    /// <summary>
    /// A settings object that runs a script: the script is the class named after the object.
    /// Members come with the parts that use them.
    /// </summary>
    public interface IScriptObject
    {
        string Name { get; set; }

        /// <summary>
        /// Sets the name alone: the script keeps its class name.
        /// </summary>
        string NameNoScriptUpdate
        {
            set { Name = value; }
        }
    }
}
