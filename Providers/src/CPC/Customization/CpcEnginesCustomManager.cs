using BaseEngine;

namespace CPC.Customization
{
    /// <summary>
    /// Customised engine mode handed to the engine's pre-init.
    /// </summary>
    public static class CpcEnginesCustomManager
    {
        public static ECustomMode EngineCustomMode;
        public static string EngineCustomModeParams;
    }
}
