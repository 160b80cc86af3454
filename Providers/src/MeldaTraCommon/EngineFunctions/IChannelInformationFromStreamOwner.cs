/*
 * Four callbacks that an owner implements for channel information. The first two also receive the
 * graph the channel belongs to, and the last two receive only the channel.
 */
using System;
using System.Collections.Generic;
using BaseEngine;
using BaseTypes;

namespace MeldaTraCommon.EngineFunctions
{
    public interface IChannelInformationFromStreamOwner
    {
        void IChannelInformationFromStreamOwner_UpdateChannelParameters(GraphID gr, Channel channel);
        void IChannelInformationFromStreamOwner_UpdateAppCaptionIfSameGraph(GraphID gr, Channel channel);
        void IChannelInformationFromStreamOwner_ShowDialog(Channel channel);
        void IChannelInformationFromStreamOwner_UploadClipIfNeed(Channel channel);
    }
}
