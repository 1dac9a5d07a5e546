namespace CECommon
{
    /// <summary>
    /// Values the running program sets once for every library. Members come with the parts that
    /// use them.
    /// </summary>
    public static class Global
    {
        public static ExecutingAssembly ExecutingAssembly { get; set; }
    }
}
