namespace Syritia.AFIntegration.DataAccess
{
    /// <summary>
    /// The aggregation class for watch variables.
    /// </summary>
    public class VariableValue
    {
        /// <summary>
        /// Initialize a new VariableValue object.
        /// </summary>
        /// <param name="value">The value of the variable.</param>
        /// <param name="itemId">The symbol of the variable.</param>
        public VariableValue(object value, string itemId)
        {
            // No validation is done here; BeginWriteVariables rejects null or empty item ids and
            // null values before it builds these objects.
            this.Value = value;
            this.ItemId = itemId;
        }

        /// <summary>
        /// The symbol of the variable.
        /// </summary>
        public string ItemId { get; set; }

        /// <summary>
        /// The value of the variable.
        /// </summary>
        public object Value { get; set; }

    }   // class VariableValue

}   // namespace Syritia.AFIntegration.DataAccess
