/*
 * Static helpers for the EPG dialogs that share one ini file, one resource manager and a table of
 * per-culture override strings. InitEpgStgringsAndLocalizationOfContentCaptions must run first: it
 * stores the ini, loads the style file, picks the resource set by mode, reads the override file
 * for the current UI culture and then rewrites the genre caption table through GetString.
 * GetString, the render settings methods and EpgFormSettings all depend on that state.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Collections.Specialized;

using EPG.Data;
using EPG.UI;
using BaseTypes;
using Tools;

namespace EPG.UIForms
{

	public class CommonFunctions
	{
		internal static bool bMeldaTraMode = false;
		//--------------------------------------------------
		static private ResourceManager m_EpgStrings = null;

		internal static NetIniFile Ini = null;
		//--------------------------------------------------
		public static string GetString(string name)
		{
			// An override from the culture file wins; an empty or missing override falls back to
			// the resource manager, which is null until initialisation runs.
			string s = m_LocEpgStrings[name];
			if (string.IsNullOrEmpty(s))
				s = m_EpgStrings.GetString(name);

			return s;
		}

		public static bool IsInArchive(IEpgRenderBackAPI api, ChannelID id, EpgEvent ev)
		{
			DateTime dtStart = DateTime.MinValue;
			DateTime dtEnd = DateTime.MinValue;
			if (!api.IEpgRenderBackAPI_GetArchiveBounds(id, ref dtStart, ref dtEnd))
				return false;

			// Only the event's end time is tested, with strict bounds: for an archive of
			// 10:00–12:00, an event ending at 12:00 is not counted.
			return (ev.UtcEndTime > dtStart) && (ev.UtcEndTime < dtEnd);
		}

		static StringDictionary m_LocEpgStrings = new StringDictionary();

		//--------------------------------------------------
		public static void InitEpgStgringsAndLocalizationOfContentCaptions(NetIniFile inifile, bool bFromMeldaTra)
		{
			Ini = inifile;
			bMeldaTraMode = bFromMeldaTra;

			// Both the style file and the per-culture folder are resolved relative to the
			// executing assembly's directory.
			string s_currdir_static = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			EPG.UI.RParams.Init(s_currdir_static + @"\GuideStyles.txt");


			CommonFunctions t = new CommonFunctions();
			Assembly assembly = Assembly.GetAssembly(t.GetType());
			// The resource base name depends on the mode flag set just above, so that flag has to
			// be assigned before this line.
			m_EpgStrings = new ResourceManager(bMeldaTraMode ? "MeldaTraNet.CD.Resources.EpgStrings" : "ProgGuide.Resources.EpgStrings", assembly);

			//---------------------------------------
			// Load local strings
			//---------------------------------------
			m_LocEpgStrings.Clear();
			try
			{
				string curuicult = Thread.CurrentThread.CurrentUICulture.Name;
				// For UI culture "de-DE" this gives "<assembly dir>\de-DE\EpgStrings.txt".
				string fileloc_locstrings = string.Format(@"{0}\{1}\EpgStrings.txt", s_currdir_static, curuicult);
				if (File.Exists(fileloc_locstrings))
				{
					string[] locstrings = File.ReadAllLines(fileloc_locstrings);
					foreach (string s2 in locstrings)
					{
						// Lines with no '=' or with more than one are skipped, so a value cannot
						// contain '='. The key is trimmed and the value is not. A later duplicate
						// key overwrites an earlier one.
						string[] s3 = s2.Split(new char[] { '=' });
						if (s3.Length == 2)
							m_LocEpgStrings[s3[0].Trim()] = s3[1];
					}
				}
			}
			catch { m_LocEpgStrings.Clear(); }



			// init genre caption
			EpgEvent eev = new EpgEvent();
			// The returned string is discarded. The loop then replaces each non-empty matrix entry
			// in place with the string found under "EPG_Content_" plus that entry.
			eev.GetContentAsString(LanguageID.Default());
			for (int i = 0; i < EpgEvent.g_ContentStringMatrix.Length; i++)
			{
				if (!string.IsNullOrEmpty(EpgEvent.g_ContentStringMatrix[i]))
					EpgEvent.g_ContentStringMatrix[i] = GetString("EPG_Content_" + EpgEvent.g_ContentStringMatrix[i]);
			}
			
		}

		/// <summary>
		/// Each pair is written to the section "EPGFormData_" plus the render's key name. A null
		/// render writes nothing.
		/// </summary>
		public static void SaveRenderSettins(BaseEpgRender EpgRender)
		{
			if (EpgRender != null)
			{
				string section = EpgRender.GetSettingsKeyName();
				StringDictionary dict = EpgRender.GetSettingsForSave();
				foreach (string s in dict.Keys)
					Ini.WriteString("EPGFormData_" + section, s, dict[s]);
			}
		}

		public static void LoadRenderSettings(BaseEpgRender EpgRender)
		{
			if (EpgRender != null)
			{
				string section = EpgRender.GetSettingsKeyName();
				// The whole section is handed to the render, which reads the keys it saved.
				Dictionary<string, string> dict = Ini.ReadSection("EPGFormData_" + section);
				EpgRender.SetSettingForLoad(dict);
			}
		}


		public static string GetEventAsText(EpgEvent ev, LanguageID lngID)
		{
			StringBuilder sb = new StringBuilder();
			// For a 90-minute event the suffix is "  (01:30)". Whole days of duration are not
			// shown.
			sb.AppendLine(TimeFormat.ShortTimeStringUtc(ev.UtcTime) + string.Format("  ({0:d2}:{1:d2})", ev.Duration.Hours, ev.Duration.Minutes));

			EpgEventText evtext = ev.GetDefaultEpgText(lngID);
			sb.AppendLine(evtext.Caption);
			if (!string.IsNullOrEmpty(evtext.Description))
				sb.AppendLine(evtext.Description);
			return sb.ToString();
		}

		//--------------------------------------------------
		public static EPGChannelListHelperParams MakeEPGChannelListHelperParams(EpgDataStorage stor)
		{
			return new EPGChannelListHelperParams()
				{
					Storage = stor,
					ChannelNumberMode = EChannelNumberMode.None,
					ChannelsFilter = EChannelsFilter.AllFromFromMgazine,
				};
		}

		public static ERender GetDefaultRenderType(NetIniFile iniFile)
		{
			return EpgFormSettings.GetDefaultRenderType(iniFile);
		}


	}
}
