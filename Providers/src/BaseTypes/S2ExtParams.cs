namespace BaseTypes
{
    /// <summary>
    /// Stream selection on a multi-stream DVB-S2 transponder (MIS) or DVB-T2 multiplex (PLP).
    /// </summary>
    public struct S2ExtParams
    {
        public bool MultiInputStreamIDCtl;
        public int MultiInputStreamID;

        /// <summary>
        /// No stream chosen: the tuner takes whichever stream it finds (id -1).
        /// </summary>
        public static S2ExtParams GetAutoPlpValue()
        {
            S2ExtParams p = new S2ExtParams();
            p.MultiInputStreamIDCtl = false;
            p.MultiInputStreamID = -1;
            return p;
        }
    }
}
