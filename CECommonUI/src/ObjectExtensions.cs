namespace CECommonUI
{
    /// <summary>
    /// Casts for data contexts.
    /// </summary>
    public static class ObjectExtensions
    {
        /// <summary>
        /// The object as T; null when it is no T.
        /// </summary>
        public static T As<T>(this object value) where T : class
        {
            return value as T;
        }
    }
}
