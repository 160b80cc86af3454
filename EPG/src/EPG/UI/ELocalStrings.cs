/*
 * Keys of the localized texts that are fetched through IEpgRenderBackAPI_GetString.
 */
using System;
using System.Collections.Generic;

namespace EPG.UI
{
    public enum ELocalStrings
    {
        EPG_unknown,
        EPG_Encrypted,
    }
}
