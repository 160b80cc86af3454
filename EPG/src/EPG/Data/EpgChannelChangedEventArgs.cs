/*
 * Carries the ID of the channel that became the storage's current guide channel.
 */
using System;
using System.Collections.Generic;
using BaseTypes;

namespace EPG.Data
{
    public class EpgChannelChangedEventArgs : System.EventArgs
    {
        public ChannelID ChannelID;
    }
}
