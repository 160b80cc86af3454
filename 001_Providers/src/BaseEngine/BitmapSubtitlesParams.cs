using System;

namespace BaseEngine
{
    /// <summary>
    /// One bitmap subtitle picture from the engine and where it goes on the video.
    /// </summary>
    public class BitmapSubtitlesParams
    {
        public IntPtr m_Bitmap;
        public int m_X;
        public int m_Y;
        public int m_Width;
        public int m_Height;
    }
}
