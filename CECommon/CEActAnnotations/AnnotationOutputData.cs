namespace CEActAnnotations
{
    /// <summary>
    /// What an annotation step printed, for the steps after it.
    /// </summary>
    public class AnnotationOutputData
    {
        /// <summary>
        /// The text printed on the last page, its placeholders filled in.
        /// </summary>
        public string AnnotationText { get; set; }

        /// <summary>
        /// The last counter value printed; empty without a counter.
        /// </summary>
        public string CounterValue { get; set; }
    }
}
