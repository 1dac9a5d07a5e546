namespace CEActValidation
{
    /// <summary>
    /// A validation form: its tabs.
    /// </summary>
    [Serializable]
    public class ValidationFormTemplate : ValidationFormContainer
    {
        /// <summary>
        /// The table that shows the field, if any.
        /// </summary>
        public ValidationFormTable GetFieldTable(string fieldName)
        {
            return Tables(this).FirstOrDefault(p => p.Fields.Any(f => f.Name.Equals(fieldName)));
        }

        private static IEnumerable<ValidationFormTable> Tables(ValidationFormContainer container)
        {
            return container.Items.OfType<ValidationFormTable>().Concat(container.Items.OfType<ValidationFormContainer>().SelectMany(Tables));
        }
    }
}
