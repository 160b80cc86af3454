using CPC.Engines;
using CPC.Engines.ProgEngine;

namespace CPC.Customization
{
    /// <summary>
    /// Defaults a host may change for its build (_m is the host's instance); the base answers the
    /// engine's own choices.
    /// </summary>
    public abstract class DefaultValuesBackApi
    {
        public static DefaultValuesBackApi _m;

        public virtual EnginesSettings.EVodPlaybackWay GetDefault_PlaybackWay_VOD() { return EnginesSettings.EVodPlaybackWay.Engine; }
        public virtual PlaybackWay.EWay GetDefault_PlaybackWay_H264Low() { return PlaybackWay.EWay.Software; }
        public virtual PlaybackWay.EWay GetDefault_PlaybackWay_H264HiRes() { return PlaybackWay.EWay.Software; }
        public virtual PlaybackWay.EWay GetDefault_PlaybackWay_Mpeg2() { return PlaybackWay.EWay.Software; }
        public virtual PlaybackWay.EWay GetDefault_PlaybackWay_H265() { return PlaybackWay.EWay.Software; }
        public virtual bool GetDefault_SavePictureFromPrevChannel() { return false; }
        public virtual EnginesSettings.EDeinterlaceMode GetDefault_H264DeinterlaceMode() { return EnginesSettings.EDeinterlaceMode.None; }
        public virtual string GetCredits() { return ""; }

        /// <summary>
        /// Shows the new-version notice; the base has no window and does nothing.
        /// </summary>
        public virtual void PopupDialogs_PopupNewVersionNotificator2_Do(ExchangeHub.AppUpdate.VersionParams vp) { }
    }
}
