using System;
using System.Collections.Generic;

namespace BaseTypes
{
	/// <summary>
	/// Texts of a guide event in one language.
	/// </summary>
	public class EpgEventText
	{
		public string Caption;
		public string Description;
		/// <summary>
		/// Extra details (category, credits, ...), empty when the source has none.
		/// </summary>
		public string AdditionDescription;

		public EpgEventText(string caption, string description)
			: this(caption, description, string.Empty)
		{
		}

		public EpgEventText(string caption, string description, string additionDescription)
		{
			Caption = caption;
			Description = description;
			AdditionDescription = additionDescription;
		}
	}
}
