/*
 * Which view renders the guide: none, a captions list, a grid or a magazine list.
 */
using System;
using System.Collections.Generic;

namespace EPG.UI
{
    public enum ERender
    {
        None,
        EpgCaptionsList,
        Grid,
        EpgMagazineList,
    }
}
