namespace EngineWrapper
{
    public static class ProgEngineWrapper
    {
        /// <summary>
        /// Set by CPC.Engines.ProgEngineWrapperManager.Init.
        /// </summary>
        public static CPC.Engines.ProgEngineWrapperManager Owner;
    }
}
