namespace TalraRio.Entities.CustomControls
{
    /// <summary>
    /// Defines different alert types
    /// </summary>
    public enum AlertType
    {
        Message,        // Simple message
        Success,        // Operation successfull
        Error,          // Something failed
    }

    public enum AlertButtonType
    {
        OK,
        OKCancel,
        YesNo
    }
}
