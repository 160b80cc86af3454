using System;
using System.Collections.Generic;

namespace CPC.Customization
{
    public abstract class DefaultValuesBackApi
    {
        public static DefaultValuesBackApi _m;
        public virtual CPC.Engines.EnginesSettings.EVodPlaybackWay GetDefault_PlaybackWay_VOD() { throw new NotImplementedException(); }
        public virtual CPC.Engines.ProgEngine.PlaybackWay.EWay GetDefault_PlaybackWay_H264Low() { throw new NotImplementedException(); }
        public virtual CPC.Engines.ProgEngine.PlaybackWay.EWay GetDefault_PlaybackWay_H264HiRes() { throw new NotImplementedException(); }
        public virtual CPC.Engines.ProgEngine.PlaybackWay.EWay GetDefault_PlaybackWay_Mpeg2() { throw new NotImplementedException(); }
        public virtual CPC.Engines.ProgEngine.PlaybackWay.EWay GetDefault_PlaybackWay_H265() { throw new NotImplementedException(); }
        public virtual bool GetDefault_SavePictureFromPrevChannel() { throw new NotImplementedException(); }
        public virtual CPC.Engines.EnginesSettings.EDeinterlaceMode GetDefault_H264DeinterlaceMode() { throw new NotImplementedException(); }
        public virtual string GetCredits() { throw new NotImplementedException(); }
        public virtual void PopupDialogs_PopupNewVersionNotificator2_Do(ExchangeHub.AppUpdate.VersionParams vp) { throw new NotImplementedException(); }
    }
}
