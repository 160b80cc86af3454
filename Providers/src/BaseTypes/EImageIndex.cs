/*
 * Image kinds for channels: video or radio, each free or crypted, plus data.
 */
using System;
using System.Collections.Generic;

namespace BaseTypes
{
    public enum EImageIndex
    {
        VideoFree,
        VideoCrypted,
        RadioFree,
        RadioCrypted,
        Data,
    }
}
