/*
 * Handler type of EpgDataStorage.ChannelChangedEvent, called with the storage and the new
 * channel's ID.
 */
using System;
using System.Collections.Generic;

namespace EPG.Data
{
    public delegate void EpgChannelChangedEventHandler(EpgDataStorage storage, EpgChannelChangedEventArgs e);
}
