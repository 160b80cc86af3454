/*
 * Holds the engines' playback settings as static fields that Load2 fills in one pass;
 * MeldaTraEngineSettings then turns them into the engine's "key=value" text. Each ini key is the
 * prefix plus a fixed name in the "EnginesSettings" section, so a prefix such as "TV" reads
 * "TVWayMpeg2". DefaultValuesBackApi._m and CpcEnginesManager.Owner must be set before Load2,
 * since every default is fetched through them.
 */
using CPC.Customization;
using CPC.Engines.ProgEngine;

namespace CPC.Engines
{
    /// <summary>
    /// Playback settings of the engines, read from the engines' ini (Load2); a value missing there
    /// takes the host's default (DefaultValuesBackApi._m, the owner's AC3 way).
    /// </summary>
    public class EnginesSettings
    {
        /// <summary>
        /// Stored in the ini and sent to the engine as its int value, so members keep their order.
        /// </summary>
        public enum EAc3PlaybackWay
        {
            AsUsual,
            DOUT,
        }

        public enum EDeinterlaceMode
        {
            None,
            bob,
            yadif,
        }

        public enum EVodPlaybackWay
        {
            Engine,
            MediaCodec,
        }

        const string Section = "EnginesSettings";

        public static EAc3PlaybackWay Ac3Way;
        public static EDeinterlaceMode H264DeinterlaceMode;
        public static EVodPlaybackWay VodWay;
        public static PlaybackWay.EWay WayH264Low;
        public static PlaybackWay.EWay WayH264HiRes;
        public static PlaybackWay.EWay WayMpeg2;
        public static PlaybackWay.EWay WayH265;
        public static bool SavePictureFromPrevChannel;

        /// <summary>
        /// Every default call runs even when the key is present, because it is evaluated as an
        /// argument before ReadInt looks at the ini.
        /// </summary>
        public static void Load2(Tools.NetIniFile ini, string prefix)
        {
            DefaultValuesBackApi d = DefaultValuesBackApi._m;
            // The AC3 default comes from the owner; the other defaults come from the host's
            // DefaultValuesBackApi instance.
            Ac3Way = (EAc3PlaybackWay)ini.ReadInt(Section, prefix + "Ac3Way", (int)CpcEnginesManager.Owner.GetDefaultAc3Way());
            H264DeinterlaceMode = (EDeinterlaceMode)ini.ReadInt(Section, prefix + "H264Deinterlace", (int)d.GetDefault_H264DeinterlaceMode());
            VodWay = (EVodPlaybackWay)ini.ReadInt(Section, prefix + "VodWay", (int)d.GetDefault_PlaybackWay_VOD());
            WayH264Low = (PlaybackWay.EWay)ini.ReadInt(Section, prefix + "WayH264Low", (int)d.GetDefault_PlaybackWay_H264Low());
            WayH264HiRes = (PlaybackWay.EWay)ini.ReadInt(Section, prefix + "WayH264HiRes", (int)d.GetDefault_PlaybackWay_H264HiRes());
            WayMpeg2 = (PlaybackWay.EWay)ini.ReadInt(Section, prefix + "WayMpeg2", (int)d.GetDefault_PlaybackWay_Mpeg2());
            WayH265 = (PlaybackWay.EWay)ini.ReadInt(Section, prefix + "WayH265", (int)d.GetDefault_PlaybackWay_H265());
            SavePictureFromPrevChannel = ini.ReadBool(Section, prefix + "SavePictureFromPrevChannel", d.GetDefault_SavePictureFromPrevChannel());
        }
    }
}
