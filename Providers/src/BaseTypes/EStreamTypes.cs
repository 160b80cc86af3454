/*
 * Kinds of elementary stream in a channel: video, audio, subtitle, teletext.
 */
namespace BaseTypes
{
    public enum EStreamTypes
    {
        Video,
        Audio,
        Subtitle,
        Teletext,
    }
}
