/*
 * Factory that makes a display item of type T from an EpgChannel, a folder name and a tag.
 */
using System;
using System.Collections.Generic;
using EPG.Data;

namespace EPG.UI
{
    public interface ICreateEPGDispChannelBase<T>
    {
        T ICreateEPGDispChannelBase_Create(EpgChannel channel, string folderName, object tag);
    }
}
