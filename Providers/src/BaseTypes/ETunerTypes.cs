/*
 * Source kind of a channel; ShortProviderID copies it from Channel.m_TunerType.
 */
namespace BaseTypes
{
    public enum ETunerTypes
    {
        DVB_S,
        DVB_C,
        DVB_T,
        ISDB_T,
        ATSC,
        AnalogTV,
        IPTV,
        OnlineTV,
        TUNER_ERROR,
    }
}
