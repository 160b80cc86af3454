namespace CPC.Engines
{
    public static class CpcEnginesManager
    {
        /// <summary>
        /// The host the engines ask for dialogs, threads and players.
        /// </summary>
        public static ICpcEnginesManagerOwner Owner;
    }
}
