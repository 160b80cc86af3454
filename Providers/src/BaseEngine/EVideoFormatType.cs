/*
 * Video format of a stream; Unknown is the default zero value.
 */
namespace BaseEngine
{
    public enum EVideoFormatType
    {
        Unknown,
        MPEG2,
        H264,
        H265,
    }
}
