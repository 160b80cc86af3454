/*
 * One stored guide event with its channel; bIsNewItem is false when it replaced one with the same
 * start.
 */
using System;
using System.Collections.Generic;
using BaseTypes;

namespace EPG.Data
{
    public class EpgDataChangedEventArgs : System.EventArgs
    {
        public ChannelID ChannelID;
        public EpgEvent Event;
        public bool bIsNewItem;
    }
}
