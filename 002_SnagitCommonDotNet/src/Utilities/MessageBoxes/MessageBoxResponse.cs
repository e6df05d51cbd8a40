namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    /// <summary>
    /// Button id 1 gives Accept, 2 gives Cancel, any other id None.
    /// </summary>
    public enum MessageBoxResponse
    {
        None,
        Accept,
        Cancel
    }
}
