/*
 * A named equalizer preset identified by a 16-bit ID.
 */
using System;

namespace BaseEngineCP
{
	public class CommonEqPreset
	{
		public string Name;
		public Int16 ID;

		public CommonEqPreset(string n, Int16 id)
		{
            Name = n;
            ID  = id;
		}
	}
}
