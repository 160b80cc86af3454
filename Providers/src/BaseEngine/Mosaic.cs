namespace BaseEngine
{
    /// <summary>
    /// Mosaic (several channels in one picture) request results.
    /// </summary>
    public class Mosaic
    {
        public enum EResult
        {
            OK,
            NoSignal,
            Error,
        }
    }
}
