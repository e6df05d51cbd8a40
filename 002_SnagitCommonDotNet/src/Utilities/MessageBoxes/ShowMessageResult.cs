namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    public class ShowMessageResult
    {
        public MessageBoxResponse MessageBoxResponse { get; set; }
        public bool DontShowAgain { get; set; }
    }
}
