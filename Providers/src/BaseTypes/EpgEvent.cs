using System;
using System.Collections.Generic;

namespace BaseTypes
{
	/// <summary>
	/// One guide programme: start, length and texts keyed by LanguageID.UIntValue.
	/// </summary>
	public class EpgEvent
	{
		/// <summary>
		/// Names of the DVB content groups (EN 300 468 content_nibble_level_1), indexed by the high
		/// nibble of Content; null for undefined groups. Filled by the first GetContentAsString
		/// call; the guide then replaces each name with its "EPG_Content_" + name string.
		/// </summary>
		public static string[] g_ContentStringMatrix;

		public DateTime UtcTime;
		public TimeSpan Duration;
		public int ParentControl;
		public bool IsCrypted;
		/// <summary>
		/// DVB content byte: level-1 nibble high, level-2 nibble low; 0 when not given.
		/// </summary>
		public byte Content;
		public Dictionary<uint, EpgEventText> Strings = new Dictionary<uint, EpgEventText>();
		bool m_bAdditionDescriptor;
		static readonly LanguageID g_English = LanguageID.From2Chars("en");

		public EpgEvent()
		{
		}

		public DateTime UtcEndTime
		{
			get { return UtcTime + Duration; }
		}

		/// <summary>
		/// Marks that the texts carry an addition description, which is then shown as the
		/// event's content.
		/// </summary>
		public void SetAdditionDescriptorFlag()
		{
			m_bAdditionDescriptor = true;
		}

		public EpgEventText GetDefaultEpgText(LanguageID id)
		{
			LanguageID found = id;
			return GetDefaultEpgText(id, ref found);
		}

		/// <summary>
		/// The text in the given language, else the English one, else the first one; an empty text
		/// when the event has none. foundLanguage gets the language of the returned text.
		/// </summary>
		public EpgEventText GetDefaultEpgText(LanguageID id, ref LanguageID foundLanguage)
		{
			EpgEventText t;
			if (Strings.TryGetValue(id.UIntValue, out t))
			{
				foundLanguage = id;
				return t;
			}
			if (Strings.TryGetValue(g_English.UIntValue, out t))
			{
				foundLanguage = g_English;
				return t;
			}
			foreach (KeyValuePair<uint, EpgEventText> kv in Strings)
			{
				foundLanguage = new LanguageID(kv.Key);
				return kv.Value;
			}
			return new EpgEventText(string.Empty, string.Empty);
		}

		public string GetDefaultCaption(LanguageID id)
		{
			return GetDefaultEpgText(id).Caption;
		}

		public bool IsContentPresent
		{
			get { return m_bAdditionDescriptor || (Content >> 4) != 0; }
		}

		/// <summary>
		/// The addition description in the given language when the event has one, otherwise the
		/// name of its DVB content group; "" when neither is known.
		/// </summary>
		public string GetContentAsString(LanguageID id)
		{
			if (g_ContentStringMatrix == null)
				g_ContentStringMatrix = new string[] { null, "Movie", "News", "Show", "Sports", "Children", "Music", "Arts",
					"Social", "Education", "Leisure", "Special", null, null, null, "UserDefined" };
			string s = null;
			if (m_bAdditionDescriptor)
				s = GetDefaultEpgText(id).AdditionDescription;
			if (string.IsNullOrEmpty(s))
				s = g_ContentStringMatrix[Content >> 4];
			return s ?? string.Empty;
		}
	}
}
