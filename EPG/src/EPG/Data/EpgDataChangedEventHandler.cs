/*
 * Handler type of EpgDataStorage.DataChangedEvent, raised outside the storage lock after each
 * stored event.
 */
using System;
using System.Collections.Generic;

namespace EPG.Data
{
    public delegate void EpgDataChangedEventHandler(EpgDataStorage storage, EpgDataChangedEventArgs e);
}
