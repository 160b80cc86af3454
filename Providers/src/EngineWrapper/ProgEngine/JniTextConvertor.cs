/*
 * Converts channels, channel IDs, provider lists, media properties and times to and from the
 * plain-text forms exchanged with the engine. Writers add "key=value" lines through Add, which
 * skips empty values and flattens line breaks. Readers split the text with MySplit and collect
 * pairs with ReadPairs, then take typed values with Int and Str; a missing or bad number reads as
 * 0 and a missing string as null. An entry written by JniFromChannel therefore reads back through
 * JniToChannel with the same fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BaseEngine;
using BaseTypes;

namespace EngineWrapper.ProgEngine
{
    /// <summary>
    /// Text forms passed across the engine boundary. A channel, a provider and media properties are
    /// "key=value" lines; lists of them are joined with "||||"; a channel id is
    /// "devID,transponderID,sid"; times are UTC seconds since 1970 (0 = none).
    /// </summary>
    public static class JniTextConvertor
    {
        /// <summary>
        /// JniFromProviderParams writes a newline after this separator, so a reader that splits on
        /// it gets blocks that start with "\n" and must trim them.
        /// </summary>
        public const string ListSeparator = "||||";
        static readonly DateTime g_Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Splits into lines ("\r\n" or "\n"); empty lines are kept so positions stay. Null gives
        /// an empty list.
        /// </summary>
        public static List<string> MySplit(string text)
        {
            if (text == null)
                return new List<string>();
            // "\r\n" is turned into "\n" first so that no line keeps a trailing '\r'. For example,
            // "a\r\n\nb" gives ["a", "", "b"].
            return MySplit(text.Replace("\r\n", "\n"), "\n");
        }

        public static List<string> MySplit(string text, string separator)
        {
            if (text == null)
                return new List<string>();
            // StringSplitOptions.None keeps empty pieces, so "a||||" gives ["a", ""] and "" gives
            // [""].
            return new List<string>(text.Split(new string[] { separator }, StringSplitOptions.None));
        }

        public static long UtcToJniTime(DateTime utc)
        {
            // The cast truncates fractions, so 00:01:30.9 on 1 Jan 1970 gives 90.
            // DateTime.MinValue becomes 0, the value that means "no time".
            return utc == DateTime.MinValue ? 0 : (long)(utc - g_Epoch).TotalSeconds;
        }

        public static DateTime JniTimeToUtc(long t)
        {
            // Zero maps back to DateTime.MinValue, so the exact epoch instant cannot pass through
            // as a real time.
            return t == 0 ? DateTime.MinValue : g_Epoch.AddSeconds(t);
        }

        public static string JniFromChannelID(ChannelID id)
        {
            // The parts are written in decimal, for example "5,12345,101", in the order that
            // JniToChannelID expects.
            return id.m_DevID.All + "," + id.m_TransponderID + "," + id.m_SID;
        }

        static bool JniToChannelID(string s, out ChannelID id)
        {
            id = new ChannelID();
            string[] arr = s.Split(',');
            // The ID must have exactly three parts, and the SID must fit a ushort. "5,12345" and
            // "5,12345,70000" both fail, and the caller then discards id.
            return arr.Length == 3 && uint.TryParse(arr[0], out id.m_DevID.All)
                && ulong.TryParse(arr[1], out id.m_TransponderID) && ushort.TryParse(arr[2], out id.m_SID);
        }

        static void Add(StringBuilder sb, string key, object value)
        {
            if (value == null)
                return;
            string s = value.ToString();
            // A null or empty value writes no line. A numeric 0 is still written as "0". CR and LF
            // become spaces so that a value cannot break into extra lines.
            if (s.Length > 0)
                sb.Append(key).Append('=').Append(s.Replace("\r", " ").Replace("\n", " ")).Append('\n');
        }

        /// <summary>
        /// "key=value" pairs of the lines of one entry; lines without '=' are skipped.
        /// </summary>
        static Dictionary<string, string> ReadPairs(string text)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            // Trimming removes the final '\n' that Add leaves and any leading newline after a list
            // separator.
            foreach (string line in MySplit(text == null ? null : text.Trim()))
            {
                int pos = line.IndexOf('=');
                // A line that starts with '=' has an empty key and is skipped. The key is trimmed
                // but the value is not, and a repeated key keeps its last value.
                if (pos > 0)
                    d[line.Substring(0, pos).Trim()] = line.Substring(pos + 1);
            }
            return d;
        }

        static int Int(Dictionary<string, string> d, string key)
        {
            string s;
            int v;
            // Both a missing key and a value that is not an integer give 0.
            return d.TryGetValue(key, out s) && int.TryParse(s, out v) ? v : 0;
        }

        static string Str(Dictionary<string, string> d, string key)
        {
            string s;
            return d.TryGetValue(key, out s) ? s : null;
        }

        public static string JniFromChannel(Channel ch)
        {
            // An empty result has no "id" line, so JniToChannel turns it back into null.
            if (ch == null)
                return "";
            StringBuilder sb = new StringBuilder();
            Add(sb, "id", JniFromChannelID(ch.m_ID));
            Add(sb, "name", ch.m_Caption);
            Add(sb, "num", ch.m_ChannelNumber);
            Add(sb, "onum", ch.m_OrigenalChannelNumber);
            Add(sb, "tuner", (int)ch.m_TunerType);
            Add(sb, "freq", ch.m_Frequency);
            Add(sb, "sr", ch.m_SymbolRate);
            Add(sb, "vpol", ch.m_IsVertPol ? 1 : 0);
            Add(sb, "mod", (int)ch.m_DvbModulationPack.Modulation);
            Add(sb, "fec", (int)ch.m_DvbModulationPack.FEC);
            Add(sb, "rolloff", (int)ch.m_DvbModulationPack.RollOff);
            Add(sb, "pilot", (int)ch.m_DvbModulationPack.Pilot);
            // The "mis" line is written only when the control flag is set. JniToChannel restores
            // the flag from the line's presence alone.
            if (ch.m_S2Ext.MultiInputStreamIDCtl)
                Add(sb, "mis", ch.m_S2Ext.MultiInputStreamID);
            Add(sb, "url", ch.m_Url);
            Add(sb, "prov", ch.m_ProviderName);
            Add(sb, "net", ch.m_NetworkName);
            return sb.ToString();
        }

        /// <summary>
        /// Null when the text has no well-formed "id" line.
        /// </summary>
        public static Channel JniToChannel(string text)
        {
            Dictionary<string, string> d = ReadPairs(text);
            string idText = Str(d, "id");
            ChannelID id;
            if (idText == null || !JniToChannelID(idText, out id))
                return null;
            Channel ch = new Channel();
            ch.m_ID = id;
            ch.m_Caption = Str(d, "name");
            ch.m_ChannelNumber = Int(d, "num");
            ch.m_OrigenalChannelNumber = (ushort)Int(d, "onum");
            // Missing keys read as 0, so enum fields fall back to their zero value.
            ch.m_TunerType = (ETunerTypes)Int(d, "tuner");
            ch.m_Frequency = Int(d, "freq");
            ch.m_SymbolRate = Int(d, "sr");
            ch.m_IsVertPol = Int(d, "vpol") != 0;
            ch.m_DvbModulationPack.Modulation = (EModulationValues)Int(d, "mod");
            ch.m_DvbModulationPack.FEC = (EFecValues)Int(d, "fec");
            ch.m_DvbModulationPack.RollOff = (ERollOffValues)Int(d, "rolloff");
            ch.m_DvbModulationPack.Pilot = (EPilotValues)Int(d, "pilot");
            if (d.ContainsKey("mis"))
            {
                ch.m_S2Ext.MultiInputStreamIDCtl = true;
                ch.m_S2Ext.MultiInputStreamID = Int(d, "mis");
            }
            ch.m_Url = Str(d, "url");
            ch.m_ProviderName = Str(d, "prov");
            ch.m_NetworkName = Str(d, "net");
            return ch;
        }

        public static string JniFromProviderParams(List<ProviderParams> providers)
        {
            StringBuilder sb = new StringBuilder();
            if (providers != null)
            {
                foreach (ProviderParams p in providers)
                {
                    // The separator goes before every entry except the first. Two providers give
                    // "dev=..\ntuner=..\nname=..\n||||\ndev=..".
                    if (sb.Length > 0)
                        sb.Append(ListSeparator).Append('\n');
                    Add(sb, "dev", p.m_DevID.All);
                    Add(sb, "tuner", (int)p.m_TunerType);
                    Add(sb, "name", p.m_Name);
                }
            }
            // A null or empty list gives "".
            return sb.ToString();
        }

        /// <summary>
        /// Keys: video (EVideoFormatType as int), w, h, ratio ("x:y"), audio, ch, rate, bitrate
        /// (kbit/s) and one "stream=pid,type,language" line per stream. Unknown keys are ignored.
        /// </summary>
        public static MediaProperties JniToMediaProperties(string text)
        {
            MediaProperties mp = new MediaProperties();
            foreach (string line in MySplit(text))
            {
                int pos = line.IndexOf('=');
                if (pos <= 0)
                    continue;
                string key = line.Substring(0, pos).Trim();
                string value = line.Substring(pos + 1);
                int v;
                // If parsing fails, v stays 0. Numeric keys then get 0, and text keys use the raw
                // value.
                int.TryParse(value, out v);
                switch (key)
                {
                    case "video": mp.m_VideoType = (EVideoFormatType)v; break;
                    case "w": mp.m_Width = v; break;
                    case "h": mp.m_Height = v; break;
                    case "ratio":
                        // "16:9" sets 16 and 9. Any other form leaves both ratio fields unchanged.
                        string[] r = value.Split(':');
                        if (r.Length == 2)
                        {
                            int.TryParse(r[0], out mp.m_RatioX);
                            int.TryParse(r[1], out mp.m_RatioY);
                        }
                        break;
                    case "audio": mp.m_AudioCodec = value; break;
                    case "ch": mp.m_AudioChannels = v; break;
                    case "rate": mp.m_SampleRate = v; break;
                    case "bitrate": mp.m_BitrateKbps = v; break;
                    case "stream":
                        string[] s = value.Split(',');
                        ushort pid;
                        int type;
                        // "256,27,eng" adds a stream with PID 256, type 27 and language "eng".
                        // With only two parts the language is null. A PID above 65535 or a type
                        // that is not a number drops the line.
                        if (s.Length >= 2 && ushort.TryParse(s[0], out pid) && int.TryParse(s[1], out type))
                            mp.m_Streams.Add(new ChannelLngStream() { m_Pid = pid, m_StreamType = (EStreamTypes)type, m_Language = s.Length > 2 ? s[2] : null });
                        break;
                }
            }
            return mp;
        }
    }
}
