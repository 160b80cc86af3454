using System;
using System.Collections.Generic;

namespace BaseTypes
{
	/// <summary>
	/// Index of a channel's type icon in the channel-type image list.
	/// </summary>
	public enum EImageIndex
	{
		VideoFree,
	}
}
