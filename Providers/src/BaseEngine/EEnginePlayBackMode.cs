/*
 * Engine playback mode: live, time shift or playing a file.
 */
namespace BaseEngine
{
    public enum EEnginePlayBackMode
    {
        Live,
        TimeShift,
        File,
    }
}
