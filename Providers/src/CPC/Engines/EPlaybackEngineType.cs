/*
 * Playback engine kinds; Main asks the owner for one unless that type is current.
 */
namespace CPC.Engines
{
    public enum EPlaybackEngineType
    {
        MeldaTraEngine,
        ChromecastPlus,
    }
}
