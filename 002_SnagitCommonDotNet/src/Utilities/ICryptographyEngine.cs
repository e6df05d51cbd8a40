/*
 * Converts plain text to encrypted text and back, both as strings.
 */
namespace SnagitCommonDotNet.Utilities
{
    public interface ICryptographyEngine
    {
        string Encrypt(string plainText);
        string Decrypt(string encryptedText);
    }
}
