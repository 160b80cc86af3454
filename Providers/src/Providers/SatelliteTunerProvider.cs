using System;

namespace Providers
{
    /// <summary>
    /// Channels from a satellite tuner; m_TransponderListID holds the satellite position in tenths
    /// of a degree, east positive.
    /// </summary>
    public class SatelliteTunerProvider : DvbTunerProvider
    {
        /// <summary>
        /// The LNB of the device the satellite is received through.
        /// </summary>
        public int m_Lnb;

        public SatelliteTunerProvider()
        {
            m_TunerType = BaseTypes.ETunerTypes.DVB_S;
        }

        /// <summary>
        /// Satellite channels carry their LNB and position, so the scan point does too.
        /// </summary>
        public override BaseTypes.ShortProviderID GetShortProviderID()
        {
            BaseTypes.ShortProviderID id = base.GetShortProviderID();
            id.m_Lnb = m_Lnb;
            id.m_Position = GetTranponderListID().SatPosition;
            return id;
        }

        /// <summary>
        /// Position in tenths of a degree as text: 192 gives "19.2E", -300 gives "30.0W".
        /// </summary>
        public static string GetPositionText(int pos)
        {
            int a = Math.Abs(pos);
            return string.Format("{0}.{1}{2}", a / 10, a % 10, pos < 0 ? "W" : "E");
        }

        /// <summary>
        /// Same text right-aligned to six characters so lists line up: 192 gives " 19.2E".
        /// </summary>
        public static string GetPositionTextFixed(int pos)
        {
            return GetPositionText(pos).PadLeft(6);
        }
    }
}
