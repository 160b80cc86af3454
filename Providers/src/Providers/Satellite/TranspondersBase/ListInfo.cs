/*
 * Describes one transponder list for display: its id plus the region, city and provider parts that
 * Caption joins with " - ". Static helpers build and split region ids of the form "region##city"
 * in lower case. They also build the "~region##city##provider" key that
 * MuxTablesManager.GetCaptionByUri matches against, and format a single transponder as a caption
 * line according to tuner type.
 */
using System;

namespace Providers.Satellite.TranspondersBase
{
    public class ListInfo
    {
        public CTransponderListID m_ID;

        public string Caption
        {
            get
            {
                // When provider or city is missing, the caption is the region alone if city is
                // empty, otherwise "region - city". When all three are present it is "region -
                // city - provider".
                if (string.IsNullOrEmpty(m_Provider) || string.IsNullOrEmpty(m_City))
                {
                    return string.IsNullOrEmpty(m_City) ? m_Region : m_Region + " - " + m_City;
                }
                else
                    return m_Region + " - " + m_City + " - " + m_Provider;
            }
            set
            {
                // Setting a caption stores the whole text as the region and clears the city, so
                // the getter then returns exactly the text that was set.
                m_Region = value;
                m_City = "";
            }
        }

        public string m_Region = "";
        public string m_City = "";
        public string m_Provider;

        public static string GetRegionStringID(string region, string city)
        {
            return Tools.CfgString.ToLower(region + "##" + city);
        }

        public static CTransponderListID GetRegionID(BaseTypes.ETunerTypes type, string region, string city)
        {
            // Builds the same lower-cased "region##city" text as GetRegionStringID, wrapped as an
            // id of the given tuner type.
            return new CTransponderListID(type, Tools.CfgString.ToLower(region + "##" + city));
        }

        public static bool ExtractRegionID(string regID, out string region, out string city)
        {
            region = "";
            city = "";

            // Splits at the first "##": "north##east##x" gives region "north" and city "east##x".
            // Text without "##" becomes the region with an empty city, and the method always
            // returns true.
            int pos = regID.IndexOf("##");
            if (pos < 0)
                region = regID;
            else
            {
                region = regID.Substring(0, pos);
                city = regID.Substring(pos + 2, regID.Length - pos - 2);
            }
            return true;
        }

        internal string GetM3uBaseItemID()
        {
            return string.Format("~{0}##{1}##{2}", m_Region, m_City, m_Provider);
        }

        public static string GetTransponderCaption(BaseTypes.TransponderInfo tr, bool long_style, BaseTypes.ETunerTypes type)
        {
            string s = "";
            switch (type)
            {
                case BaseTypes.ETunerTypes.DVB_S:
                    // Integer division drops the last three digits: frequency 11727000 and symbol
                    // rate 27500000 give "11727 - V - 27500", plus " [S2]" for DVB-S2 modulations.
                    s = (tr.m_Frequency / 1000).ToString() + " - " + (tr.m_IsVertPol == true ? "V" : "H") + " - " + (tr.m_SymbolRate / 1000).ToString();
                    if (BaseTypes.Values.IsDvbS2(tr.m_DvbModulationPack.Modulation))
                        s += " [S2]";
                    break;
                case BaseTypes.ETunerTypes.DVB_C:
                    // Frequency 346000 gives "346.000"; the {1:000} format keeps three digits
                    // after the point.
                    s = string.Format("{0}.{1:000} - {2} - {3}", tr.m_Frequency / 1000, tr.m_Frequency % 1000, tr.m_SymbolRate / 1000, BaseTypes.Values.ModulationAsString(tr.m_DvbModulationPack.Modulation, true));
                    break;
                case BaseTypes.ETunerTypes.DVB_T:
                case BaseTypes.ETunerTypes.ISDB_T:
                    {
                        int BW = tr.m_SymbolRate / 1000;

                        // m_SymbolRate is read as bandwidth here: 8000000 gives BW 8000 and "8",
                        // while 6875000 gives BW 6875 and "6.8". One decimal digit is kept,
                        // without rounding.
                        string s2 = BW % 1000 == 0 ? (BW / 1000).ToString() : (BW / 1000).ToString() + "." + ((BW / 100) % 10).ToString();

                        s = string.Format("{0}.{1:000} - {2} MHz", tr.m_Frequency / 1000, tr.m_Frequency % 1000, s2);

                        if (!string.IsNullOrEmpty(tr.m_ChName))
                            s = tr.m_ChName + ": " + s;
                    }
                    break;
                case BaseTypes.ETunerTypes.IPTV:
                    s = tr.m_Url;
                    break;
                case BaseTypes.ETunerTypes.ATSC:
                    s = (tr.m_Frequency / 1000).ToString() + " MHz";
                    break;
            }

            // Types not handled above return an empty caption.
            return s;
        }
    }
}
