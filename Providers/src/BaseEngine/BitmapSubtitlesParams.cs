namespace BaseEngine
{
    /// <summary>
    /// One bitmap subtitle picture from the engine and where it goes on the video.
    /// </summary>
    public class BitmapSubtitlesParams
    {
    }
}
