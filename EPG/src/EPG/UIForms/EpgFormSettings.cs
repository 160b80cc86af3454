/*
 * Holds the user preferences for the EPG dialogs: find options and history, recent files, render
 * type, zoom per render kind, visibility of the toolbar, menu and status bar, and style IDs.
 * Everything is stored in one section of CommonFunctions.Ini, so that ini must be set before Load
 * or Save. The usual order is Load, then changes through AddFindHistory, AddRecentFile or SetZoom,
 * then Save. Each list is stored as a single string joined by the divider character, which is why
 * the Add methods reject entries that contain it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using Tools;
using EPG.UI;

namespace EPG.UIForms
{
	public class EpgFormSettings
	{

		public bool m_FindMatchCase = false;

		// find history
		private const char FIND_DIV_CHAR = '°';
		public List<string> m_FindHistory = new List<string>();
		public List<string> m_RecentFiles = new List<string>();

		public ERender m_RenderType;
		/// <summary>
		/// Grid has its own zoom value, and every other render kind shares the list zoom. Both
		/// default to 100.
		/// </summary>
		private int m_ZoomGrid = 100;
		private int m_ZoomList = 100;

		public bool m_bShowToolbar;
		public bool m_bShowMainMenu;
		public bool m_bShowStatusBar;

		public string m_ListStyle = "l0";
		public string m_MagazineStyle = "m0";
		public string m_GridStyle = "g0";

		//--------------------------------------------------
		//--------------------------------------------------
		//--------------------------------------------------
		//--------------------------------------------------
		private string MakeStringFromList(List<string> list)
		{
			// The divider goes only between items, so ["a","b"] becomes "a°b" and an empty list
			// becomes "".
			StringBuilder sb = new StringBuilder();
			foreach (string s in list)
			{
				if (sb.Length > 0) sb.Append(FIND_DIV_CHAR);
				sb.Append(s);
			}
			return sb.ToString();
		}

		//--------------------------------------------------
		private void LoadListFromString(string value_name, List<string> list)
		{
			list.Clear();
			// The whole value is trimmed first, so a missing or blank entry yields an empty list
			// instead of one empty item.
			string s = CommonFunctions.Ini.ReadString(m_Key, value_name, "").Trim();
			if (!string.IsNullOrEmpty(s))
			{
				string[] ss = s.Split(new char[] { FIND_DIV_CHAR });
				list.AddRange(ss);
			}
		}

		//--------------------------------------------------
		//--------------------------------------------------
		//--------------------------------------------------
		//--------------------------------------------------

		public void Save()
		{
			CommonFunctions.Ini.WriteBool(m_Key, "FindMatchCase", m_FindMatchCase);
			CommonFunctions.Ini.WriteString(m_Key, "FindHistory", MakeStringFromList(m_FindHistory));
			CommonFunctions.Ini.WriteString(m_Key, "RecentFiles", MakeStringFromList(m_RecentFiles));
			CommonFunctions.Ini.WriteInt(m_Key, "EpgRender", (int)m_RenderType);

			CommonFunctions.Ini.WriteInt(m_Key, "ZoomGrid", m_ZoomGrid);
			CommonFunctions.Ini.WriteInt(m_Key, "ZoomList", m_ZoomList);

			CommonFunctions.Ini.WriteBool(m_Key, "ShowToolbar", m_bShowToolbar);
			CommonFunctions.Ini.WriteBool(m_Key, "ShowMainMenu", m_bShowMainMenu);
			CommonFunctions.Ini.WriteBool(m_Key, "ShowStatusBar", m_bShowStatusBar);

			CommonFunctions.Ini.WriteString(m_Key, "ListStyleID", m_ListStyle);
			CommonFunctions.Ini.WriteString(m_Key, "MagazineStyleID", m_MagazineStyle);
			CommonFunctions.Ini.WriteString(m_Key, "GridStyleID", m_GridStyle);
		}




		public static ERender m_DefaultRenderType = ERender.EpgMagazineList;
		/// <summary>
		/// A single shared section name, also used by the static GetDefaultRenderType, so both read
		/// the same "EpgRender" value that Save writes.
		/// </summary>
		private static string m_Key = "EPGDialogsSettings";

		public static ERender GetDefaultRenderType(NetIniFile iniFile)
		{
			// If the key is absent, the static default render type is returned.
			return (ERender)iniFile.ReadInt(m_Key, "EpgRender", (int)m_DefaultRenderType);
		}


		public void Load()
		{
			m_FindMatchCase = CommonFunctions.Ini.ReadBool(m_Key, "FindMatchCase", false);
			LoadListFromString("FindHistory", m_FindHistory);
			LoadListFromString("RecentFiles", m_RecentFiles);
			m_RenderType = (ERender)CommonFunctions.Ini.ReadInt(m_Key, "EpgRender", (int)m_DefaultRenderType);

			m_ZoomGrid = CommonFunctions.Ini.ReadInt(m_Key, "ZoomGrid", 100);
			m_ZoomList = CommonFunctions.Ini.ReadInt(m_Key, "ZoomList", 100);

			// The menu and status bar defaults follow the static default render type, not the
			// m_RenderType just loaded. They default to hidden only when that default is Grid,
			// while the toolbar defaults to shown.
			bool b_grid = (m_DefaultRenderType == ERender.Grid);
			m_bShowToolbar  = CommonFunctions.Ini.ReadBool(m_Key, "ShowToolbar", true);
			m_bShowMainMenu = CommonFunctions.Ini.ReadBool(m_Key, "ShowMainMenu", !b_grid);
			m_bShowStatusBar= CommonFunctions.Ini.ReadBool(m_Key, "ShowStatusBar", !b_grid);

			m_ListStyle = CommonFunctions.Ini.ReadString(m_Key, "ListStyleID", "l0");
			m_MagazineStyle = CommonFunctions.Ini.ReadString(m_Key, "MagazineStyleID", "m0");
			m_GridStyle = CommonFunctions.Ini.ReadString(m_Key, "GridStyleID", "g0");
		}

		public void AddFindHistory(string s)
		{
			//  brake if string contains FIND_DIV_CHAR ! 8)
			if (s.IndexOf(FIND_DIV_CHAR) >= 0) return;

			// A repeated entry moves to the front instead of appearing twice, using case-sensitive
			// string equality. Because only one item is added per call, removing one tail item
			// keeps the history at 50: a 51st entry drops the oldest.
			int idx = m_FindHistory.IndexOf(s);
			if (idx >= 0)
				m_FindHistory.RemoveAt(idx);
			m_FindHistory.Insert(0, s);
			if (m_FindHistory.Count > 50)
				m_FindHistory.RemoveAt(m_FindHistory.Count - 1);
		}

		//--------------------------------------------------

		public void AddRecentFile(string s)
		{
			//  brake if string contains FIND_DIV_CHAR ! 8)
			if (s.IndexOf(FIND_DIV_CHAR) >= 0) return;

			// Same move-to-front rule as the find history, with a cap of 20 recent files.
			int idx = m_RecentFiles.IndexOf(s);
			if (idx >= 0)
				m_RecentFiles.RemoveAt(idx);
			m_RecentFiles.Insert(0, s);
			if (m_RecentFiles.Count > 20)
				m_RecentFiles.RemoveAt(m_RecentFiles.Count - 1);
		}

		//--------------------------------------------------

		public void SetZoom(ERender render, int zoom)
		{
			// Any render other than Grid updates the shared list zoom.
			if (render == ERender.Grid)
				m_ZoomGrid = zoom;
			else
				m_ZoomList = zoom;
		}

		//--------------------------------------------------

		public int GetZoom(ERender render)
		{
			if (render == ERender.Grid)
				return m_ZoomGrid;
			else
				return m_ZoomList;
		}
	}


	
}
