/*
 * What is played: a channel, a file or the archive.
 */
namespace BaseEngine
{
    public enum EPlaybackType
    {
        PT_Channel,
        PT_File,
        PT_Archive,
    }
}
