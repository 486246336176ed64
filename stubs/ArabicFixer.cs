// Stand-in for the ArabicSupport package (outside code that no registry serves): a plain stand-in that returns the text
// in right-to-left display order and joins no letters.
using System;

namespace ArabicSupport
{
    public static class ArabicFixer
    {
        public static string Fix(string text)
        {
            char[] letters = text.ToCharArray();
            Array.Reverse(letters);
            return new string(letters);
        }
    }
}
