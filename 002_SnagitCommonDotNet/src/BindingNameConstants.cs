namespace SnagitCommonDotNet
{
    /// <summary>
    /// Property names raised in change notifications, kept in one place so bindings and raisers
    /// agree.
    /// </summary>
    public static class BindingNameConstants
    {
        public const string Outputs = "Outputs";
    }
}
