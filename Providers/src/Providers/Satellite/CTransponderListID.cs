/*
 * Wraps the key of one transponder list: an integer satellite position for DVB_S tuners and a
 * string for every other tuner type, both kept in the single object field Value alongside Type.
 * Every comparison, formatter and property casts Value according to Type, so Value must hold an
 * int exactly when Type is DVB_S. String ids compare case-insensitively through
 * Tools.CfgString.ToLower, and DVB_S positions are rendered as four-digit padded text. Empty
 * supplies a TUNER_ERROR sentinel that IsEmpty reports as empty.
 */
using System;

namespace Providers.Satellite
{
    /// <summary>
    /// Struct to keep Transponders filename ID
    /// </summary>
    public class CTransponderListID
    {
        public BaseTypes.ETunerTypes Type;

        private string CableFileNameID
        {
            get { return (string)Value; }
        }

        /// <summary>
        /// Holds a boxed int for DVB_S and a string otherwise. The string constructor parses DVB_S
        /// ids, while the int constructor stores the value as given whatever the type.
        /// </summary>
        private object Value;


        public CTransponderListID(BaseTypes.ETunerTypes type, string id)
        {
            Type = type;
            if (type == BaseTypes.ETunerTypes.DVB_S)
            {
                // DVB_S ids arrive as text and are stored as the int that
                // Tools.MyStrings.SafeToInt returns, so the later casts to int hold.
                Value = Tools.MyStrings.SafeToInt(id);
            }
            else
                Value = id;
        }

        public CTransponderListID(BaseTypes.ETunerTypes type, int position)
        {
            Type = type;
            Value = position;
        }

        public bool IsSame(CTransponderListID v)
        {
            // Lists of different tuner types are never the same, even when their values are equal.
            if (v.Type != Type)
                return false;

            if (Type == BaseTypes.ETunerTypes.DVB_S)
                return (int)Value == (int)v.Value;

            // Non-satellite ids match ignoring case, e.g. "North##City" equals "north##city".
            return Tools.CfgString.ToLower((string)Value) == Tools.CfgString.ToLower((string)v.Value);
        }

        public int CompareTo(CTransponderListID v)
        {
            // A type mismatch yields -1 whichever argument comes first, so this ordering only
            // ranks ids of one type.
            if (v.Type != Type)
                return -1;

            // Positions order by difference: 192 against 130 gives 62, a positive result that
            // places this id after v.
            if (Type == BaseTypes.ETunerTypes.DVB_S)
                return (int)Value - (int)v.Value;

            return Tools.CfgString.ToLower((string)Value).CompareTo(Tools.CfgString.ToLower((string)v.Value));
        }

        public string GetIDForTransponderListsBase()
        {
            switch (Type)
            {
                default:
                    return (string)Value;
                case BaseTypes.ETunerTypes.DVB_S:
                    {
                        // Positions are zero-padded to four digits: 192 becomes "0192" and 5
                        // becomes "0005". Five or more digits pass through unchanged.
                        string res = ((int)Value).ToString();
                        if (res.Length > 4)
                            return res;
                        return "0000".Substring(0, 4 - res.Length) + res;
                    }
            }
        }

        public string GetShortName()
        {
            switch (Type)
            {
                default:
                    return (string)Value;
                case BaseTypes.ETunerTypes.DVB_S:
                    {
                        // Uses the same padding as GetIDForTransponderListsBase, so a satellite
                        // list's short name equals its base id.
                        string res = ((int)Value).ToString();
                        if (res.Length > 4)
                            return res;
                        return "0000".Substring(0, 4 - res.Length) + res;
                    }
            }
        }


        public string CableID
        {
            get
            {
                // Only cable and terrestrial-style ids return their text here. DVB_S, IPTV and the
                // enum's zero value give an empty string.
                if (Type == BaseTypes.ETunerTypes.DVB_S || Type == BaseTypes.ETunerTypes.IPTV || Type == default(BaseTypes.ETunerTypes))
                    return "";

                return (string)Value;
            }
        }

        /// <summary>
        /// Url Adress of network stream. Usualy same as TransponderInfo.Url
        /// </summary>
        public string Url
        {
            get
            {
                // For IPTV the stored string is returned as is. Lists built by M3uFormatMuxTables
                // carry the m3u file name without extension here.
                if (Type == BaseTypes.ETunerTypes.IPTV)
                    return (string)Value;

                return "";
            }
        }

        public int SatPosition
        {
            get
            {
                // -1 marks "no satellite position" for every non-DVB_S id.
                if (Type != BaseTypes.ETunerTypes.DVB_S)
                    return -1;

                return (int)Value;
            }
        }

        public static CTransponderListID Empty
        {
            get
            {
                // TUNER_ERROR with an empty id marks "none"; IsEmpty is true for it.
                return new CTransponderListID(BaseTypes.ETunerTypes.TUNER_ERROR, "");
            }
        }

        public bool IsEmpty()
        {
            // IPTV, AnalogTV and any other type not named below fall into default and count as
            // empty. DVB_S is empty for zero or negative positions.
            switch (Type)
            {
                default:
                    return true;
                case BaseTypes.ETunerTypes.DVB_S:
                    return (int)Value <= 0;
                case BaseTypes.ETunerTypes.TUNER_ERROR:
                    return true;
                case BaseTypes.ETunerTypes.DVB_C:
                case BaseTypes.ETunerTypes.ISDB_T:
                case BaseTypes.ETunerTypes.DVB_T:
                case BaseTypes.ETunerTypes.ATSC:
                    return string.IsNullOrEmpty((string)Value);
            }
        }
    }
}
