using CPC.Engines;
using CPC.Engines.ProgEngine;

namespace CPC.Customization
{
    /// <summary>
    /// Defaults the host gives for its build (_m is the host's instance).
    /// </summary>
    public abstract class DefaultValuesBackApi
    {
        public static DefaultValuesBackApi _m;

        public abstract EnginesSettings.EVodPlaybackWay GetDefault_PlaybackWay_VOD();
        public abstract PlaybackWay.EWay GetDefault_PlaybackWay_H264Low();
        public abstract PlaybackWay.EWay GetDefault_PlaybackWay_H264HiRes();
        public abstract PlaybackWay.EWay GetDefault_PlaybackWay_Mpeg2();
        public abstract PlaybackWay.EWay GetDefault_PlaybackWay_H265();
        public abstract bool GetDefault_SavePictureFromPrevChannel();
        public abstract EnginesSettings.EDeinterlaceMode GetDefault_H264DeinterlaceMode();
        public abstract string GetCredits();

        /// <summary>
        /// Shows the new-version notice.
        /// </summary>
        public abstract void PopupDialogs_PopupNewVersionNotificator2_Do(ExchangeHub.AppUpdate.VersionParams vp);
    }
}
