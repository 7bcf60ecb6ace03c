namespace Pixelz
{
    /// <summary>
    /// Types of status messages.
    /// </summary>
    public enum StatusType
    {
        /// <summary>
        /// Zero, so an unset status value means Default.
        /// </summary>
        Default = 0,
        Success,
        Error,
        Message,
        Warning,
        Alert,
        Important,
    }
}
