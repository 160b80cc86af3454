namespace ProvidersEngine
{
    /// <summary>
    /// Told after each step of a long start-up job (the channel list reports three steps).
    /// </summary>
    public interface IInitProgress
    {
        void InitProgress_AfterStep();
    }
}
