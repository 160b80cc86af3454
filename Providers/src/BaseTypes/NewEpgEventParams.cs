using System;
using System.Collections.Generic;

namespace BaseTypes
{
	/// <summary>
	/// Raw address of a guide event from the stream: the channel ID the engine read it for.
	/// </summary>
	public class NewEpgEventParams
	{
		public ChannelID ChannelID;
	}
}
