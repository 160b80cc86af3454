using System;
using System.Collections.Generic;
using BaseTypes;

namespace EPG.Data
{
    public class ImportEpgChannel
    {
        public ImportEpgChannel() { }
        public string Caption;
        public string Xmltv_TvgID;
        public string Xmltv_ChLogo;
        public EImageIndex ChannelTypeImage;
        public ChannelID ChannelID;
        public List<EpgEvent> EpgEvents;
    }
}
