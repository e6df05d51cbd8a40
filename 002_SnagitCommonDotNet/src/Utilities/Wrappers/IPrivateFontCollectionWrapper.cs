/*
 * Exposes AddFontFile and Families, the two PrivateFontCollection members the program uses.
 */
using System.Drawing;
using System.Drawing.Text;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    public interface IPrivateFontCollectionWrapper
    {
        void AddFontFile(string filename);
        FontFamily[] Families { get; }
    }
}
