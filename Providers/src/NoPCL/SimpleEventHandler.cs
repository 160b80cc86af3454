/*
 * A void delegate with no parameters, for events that carry no data.
 */
using System;
using System.Collections.Generic;

namespace NoPCL
{
    public delegate void SimpleEventHandler();
}
