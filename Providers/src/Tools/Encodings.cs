using System;
using System.Text;

namespace Tools
{
    public static class Encodings
    {
        /// <summary>
        /// A code page the platform does not have gives UTF-8.
        /// </summary>
        public static Encoding GetEncoding(int codepage)
        {
            try
            {
                return Encoding.GetEncoding(codepage);
            }
            catch (Exception)
            {
                return Encoding.UTF8;
            }
        }
    }
}
