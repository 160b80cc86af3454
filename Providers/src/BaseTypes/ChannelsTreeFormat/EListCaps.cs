/*
 * Bit flags for the operations a channel list supports; each value is a distinct power of two, so
 * caps combine with | and are tested with &.
 */
using System;
using System.Collections.Generic;

namespace BaseTypes.ChannelsTreeFormat
{
    [Flags]
    public enum EListCaps
    {
        ProcChannelProp = 1,
        RedoUndo = 2,
        Undelete = 4,
        Paste = 8,
        SortBy = 16,
        GroupBy = 32,
        NewFolderChannel = 64,
        CopyTo = 128,
        Copy = 256,
        MoveTo = 512,
        Delete = 1024,
        Cut = 2048,
        Open = 4096,
        OpenNewWindow = 8192,
        RecordInBackGround = 16384,
        Rename = 32768,
        Favorites = 65536,
        ChannelPropertesDlg = 131072,
    }
}
