using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Tools
{
    /// <summary>
    /// Text reader for XML files: the encoding comes from the byte order mark or from the encoding
    /// named in the XML declaration (UTF-8 when neither is there), and control characters that XML
    /// does not allow are read as spaces.
    /// </summary>
    public class MySafeStreamReaderForXml : StreamReader
    {
        public MySafeStreamReaderForXml(Stream s) : this(Seekable(s), true) { }

        MySafeStreamReaderForXml(Stream seekable, bool detectByteOrderMark) : base(seekable, DeclaredEncoding(seekable), detectByteOrderMark) { }

        static Stream Seekable(Stream s)
        {
            if (s.CanSeek)
                return s;
            MemoryStream ms = new MemoryStream();
            s.CopyTo(ms);
            s.Dispose();
            ms.Position = 0;
            return ms;
        }

        static Encoding DeclaredEncoding(Stream s)
        {
            long pos = s.Position;
            byte[] head = new byte[512];
            int n = s.Read(head, 0, head.Length);
            s.Position = pos;
            Match m = Regex.Match(Encoding.ASCII.GetString(head, 0, n), "^[^<]*<\\?xml[^>]*encoding\\s*=\\s*[\"']([^\"']+)[\"']");
            if (m.Success)
            {
                try
                {
                    return Encoding.GetEncoding(m.Groups[1].Value);
                }
                catch (ArgumentException)
                {
                }
            }
            return Encoding.UTF8;
        }

        static char Clean(char c)
        {
            return (c < ' ' && c != '\t' && c != '\n' && c != '\r') ? ' ' : c;
        }

        public override int Read()
        {
            int c = base.Read();
            return c < 0 ? c : Clean((char)c);
        }

        public override int Peek()
        {
            int c = base.Peek();
            return c < 0 ? c : Clean((char)c);
        }

        public override int Read(char[] buffer, int index, int count)
        {
            int n = base.Read(buffer, index, count);
            for (int i = index; i < index + n; i++)
                buffer[i] = Clean(buffer[i]);
            return n;
        }
    }
}
