namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    /// <summary>
    /// One button of a message box the host describes itself.
    /// </summary>
    public class ButtonInfo
    {
        public string Text { get; set; }
        public uint Id { get; set; }
        public bool IsCancel { get; set; }
        public bool IsDefault { get; set; }
    }
}
