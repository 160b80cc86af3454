/*
 * Progress sink that Import hands to the XMLTV reader; it takes a count, then increments.
 */
using System;
using System.Collections.Generic;

namespace EPG.Data
{
    public interface IProgressDisplay
    {
        void IProgressDisplay_Init(int count);
        void IProgressDisplay_Inc();
    }
}
