/*
 * Holds a set of typed drawing parameters for the program guide and moves it between objects and
 * named text presets. A render fills an instance through the public constructor. Presets live in a
 * shared text file and a per-user file beside it, both named by Init, which must run before the
 * preset methods can find any file. Each preset is a header line "=kind=id=caption" followed by
 * "Name=value" lines. Static lookup tables map names to EID values and EID values to value types;
 * they are built lazily by MakeHashTable, and ReadValueFromString and WriteValueToString convert
 * each value type to and from text.
 */
using System.Collections.Generic;

using System.Drawing;
using System.Collections;
using System.Collections.Specialized;
using MeldaTraNet;

namespace EPG.UI
{
   public class RParams : System.IDisposable
   {
      /// <summary>Параметры</summary>
      public List<Parameter> List = new List<Parameter>();

      /// <summary>
      /// Chooses the kind written in the preset header by SavePreset ("list" or "grid"); it is set
      /// by both constructors and read nowhere else.
      /// </summary>
      private EListType ListType;

      public enum EListType { Grid, List };

      /// <summary>Конструктор
      /// </summary>
      public RParams(BaseEpgRender render)
      {
         // Only a Grid render gives Grid; every other render type is treated as List.
         ListType = render.GetRenderType() == ERender.Grid ? EListType.Grid : EListType.List;

         //Считывание параметров из рендера
         render.GetParameters(this);
      }

      /// <summary>Конструктор
      /// </summary>
      private RParams(EListType t)
      {
         // Used by LoadPresetFile: the list starts empty and is filled by SetFromText, and the
         // type passed here need not match the header kind in the file.
         ListType = t;
      }

      /// <summary>
      /// Numeric values matter only in memory, because presets store parameters by the names in
      /// MakeHashTable. Renumbering members leaves saved files readable, but changing a name string
      /// does not. The first group starts at 100 (FolderColor is 101, bShowProgramsDuration is 124)
      /// and the Grid_ group starts at 200.
      /// </summary>
      public enum EID
      {
         //компоненты Liste(закладки)
         FolderFont = 100,
         FolderColor,
         FolderBackColor,
         ChannelFontColor,
         ChannelFont,
         ChannelNumberFont,
         //общие
         SpaceHeight,
         //все, что не занято (фон между ячейками)
         BackColor,
         //событие без фокуса ввода
         CurrentEventBackColor,
         //событие с фокусом ввода
         CurrentEventInFocusBackColor,
         //время
         TimeFont,
         TimeColor,
         //наименование программы
         CaptionFont,
         CaptionColor,
         //краткое описание
         DesctiptionFont,
         DescriptionColor,
         //полное описание
         AdditionDesctiptionFont,
         AdditionDescriptionColor,
         //запись
         RecordMarkLineWidth,
         RecordMarkLineColor,
         //напоминание
         ReminderMarkLineWidth,
         ReminderMarkLineColor,
         //закладка архива
         ArchiveMarkLineWidth,
         ArchiveMarkLineColor,
         bShowProgramsDuration,

         //грид
         Grid_ContentBackColor = 200,
         Grid_ContentTextColor,
         Grid_Font,
         Grid_BackColor,
         Grid_ForegroundColor,
         Grid_ActiveBackColor,
         Grid_ActiveForegroundColor,
         Grid_RecordBackColor,
         Grid_RecordForegroundColor,
         Grid_ActiveRecordBackColor,
         Grid_ActiveRecordForegroundColor,
         Grid_ReminderBackColor,
         Grid_ReminderForegroundColor,
         Grid_ActiveReminderBackColor,
         Grid_ActiveReminderForegroundColor,
         Grid_SelectedBackColor,
         Grid_SelectedForegroundColor,
         Grid_SelectedRecordBackColor,
         Grid_SelectedRecordForegroundColor,
         Grid_SelectedReminderBackColor,
         Grid_SelectedReminderForegroundColor,
         Grid_SpaceColor,
         Grid_LineColor,
         Grid_TimeScaleHeight, Grid_TimeScaleFont, Grid_TimeScaleDateFont,
         Grid_TimeScaleBackColor, Grid_TimeScaleForegroundColor,
         Grid_TimeScaleLineColor,
         Grid_TimeScaleCurTimeLineColor,
         Grid_ChNamesWidth, Grid_ChNamesFont,
         Grid_ChNamesBackColor, Grid_ChNamesForegroundColor,
         Grid_ChNamesCurrentBackColor, Grid_ChNamesCurrentForegroundColor
      };

      /// <summary>
      /// Each kind has its own text form: Font as family:size:styles, Color as #RRGGBB, Int as a
      /// decimal number, Bool as 1 or 0.
      /// </summary>
      public enum EType { Font, Color, Int, Bool };

      /// <summary>
      /// Value holds a Font, Color, int or bool matching Type; a Font read from text may be null
      /// when it could not be parsed.
      /// </summary>
      public class Parameter
      {
         /// <summary>Ид параметра
         /// </summary>
         public EID ID;

         /// <summary>Тип
         /// </summary>
         public EType Type;

         /// <summary>Значение
         /// </summary>
         public object Value;

         /// <summary>Конструктор
         /// </summary>
         public Parameter(EID id, EType type, object v)
         {
            ID = id; Type = type; Value = v;
         }
      };

      /// <summary>
      /// Maps each parameter name in its written case to its EID; the next two tables are built
      /// from it.
      /// </summary>
      private static Hashtable m_IDNames = new Hashtable();
      /// <summary>
      /// Same names lowercased, so SetFromText matches names regardless of case.
      /// </summary>
      private static Hashtable m_IDLowNames = new Hashtable();
      /// <summary>
      /// Reverse map from EID to the written name, used by GetText.
      /// </summary>
      private static Hashtable m_NamesID = new Hashtable();

      /// <summary>
      /// Value type of each EID. All four tables are static, shared by every instance and filled
      /// together by MakeHashTable; each caller tests the one it uses for Count == 0 to decide
      /// whether to build them.
      /// </summary>
      private static Hashtable m_IDTypes = new Hashtable();

      /// <summary>Добавление параметра
      /// </summary>
      public void AddP(EID id, EType type, object v)
      {
         // The lookup below unboxes the table entry, so an id without a type entry throws a
         // NullReferenceException.
         if (m_IDTypes.Count == 0) MakeHashTable();

         EType t = (EType)m_IDTypes[id];

         // Keeps the caller's type, not the table's. WriteValueToString later casts Value by it,
         // so a value that does not match its type makes saving fail. Duplicate ids are not
         // merged.
         List.Add(new Parameter(id, type, v));
      }

      /// <summary>Создание хэш-таблицы
      /// </summary>
      private static void MakeHashTable()
      {
         // Each table is cleared before filling, so a repeated call does not hit the duplicate-key
         // exception of Hashtable.Add.
         m_IDNames.Clear();
         m_IDNames.Add("FolderFont", EID.FolderFont);
         m_IDNames.Add("FolderColor", EID.FolderColor);
         m_IDNames.Add("FolderBackColor", EID.FolderBackColor);
         m_IDNames.Add("ChannelFontColor", EID.ChannelFontColor);
         m_IDNames.Add("ChannelFont", EID.ChannelFont);
         // The written name for ChannelNumberFont is "ChannelNumber", so preset files use that
         // key.
         m_IDNames.Add("ChannelNumber", EID.ChannelNumberFont);
         m_IDNames.Add("SpaceHeight", EID.SpaceHeight);
         m_IDNames.Add("BackColor", EID.BackColor);
         m_IDNames.Add("CurrentEventBackColor", EID.CurrentEventBackColor);
         m_IDNames.Add("CurrentEventInFocusBackColor", EID.CurrentEventInFocusBackColor);
         m_IDNames.Add("TimeFont", EID.TimeFont);
         m_IDNames.Add("TimeColor", EID.TimeColor);
         m_IDNames.Add("CaptionFont", EID.CaptionFont);
         m_IDNames.Add("CaptionColor", EID.CaptionColor);
         m_IDNames.Add("DesctiptionFont", EID.DesctiptionFont);
         m_IDNames.Add("DescriptionColor", EID.DescriptionColor);
         m_IDNames.Add("AdditionDesctiptionFont", EID.AdditionDesctiptionFont);
         m_IDNames.Add("AdditionDescriptionColor", EID.AdditionDescriptionColor);
         m_IDNames.Add("RecordMarkLineWidth", EID.RecordMarkLineWidth);
         m_IDNames.Add("RecordMarkLineColor", EID.RecordMarkLineColor);
         m_IDNames.Add("ReminderMarkLineWidth", EID.ReminderMarkLineWidth);
         m_IDNames.Add("ReminderMarkLineColor", EID.ReminderMarkLineColor);
         m_IDNames.Add("ArchiveMarkLineWidth", EID.ArchiveMarkLineWidth);
         m_IDNames.Add("ArchiveMarkLineColor", EID.ArchiveMarkLineColor);
         m_IDNames.Add("bShowProgramsDuration", EID.bShowProgramsDuration);

         m_IDNames.Add("Grid_ContentBackColor", EID.Grid_ContentBackColor);
         m_IDNames.Add("Grid_ContentTextColor", EID.Grid_ContentTextColor);
         m_IDNames.Add("Grid_Font", EID.Grid_Font);
         m_IDNames.Add("Grid_BackColor", EID.Grid_BackColor);
         m_IDNames.Add("Grid_ForegroundColor", EID.Grid_ForegroundColor);
         m_IDNames.Add("Grid_ActiveBackColor", EID.Grid_ActiveBackColor);
         m_IDNames.Add("Grid_ActiveForegroundColor", EID.Grid_ActiveForegroundColor);
         m_IDNames.Add("Grid_RecordBackColor", EID.Grid_RecordBackColor);
         m_IDNames.Add("Grid_RecordForegroundColor", EID.Grid_RecordForegroundColor);
         m_IDNames.Add("Grid_ActiveRecordBackColor", EID.Grid_ActiveRecordBackColor);
         m_IDNames.Add("Grid_ActiveRecordForegroundColor", EID.Grid_ActiveRecordForegroundColor);
         m_IDNames.Add("Grid_ReminderBackColor", EID.Grid_ReminderBackColor);
         m_IDNames.Add("Grid_ReminderForegroundColor", EID.Grid_ReminderForegroundColor);
         m_IDNames.Add("Grid_ActiveReminderBackColor", EID.Grid_ActiveReminderBackColor);
         m_IDNames.Add("Grid_ActiveReminderForegroundColor", EID.Grid_ActiveReminderForegroundColor);
         m_IDNames.Add("Grid_SelectedBackColor", EID.Grid_SelectedBackColor);
         m_IDNames.Add("Grid_SelectedForegroundColor", EID.Grid_SelectedForegroundColor);
         m_IDNames.Add("Grid_SelectedRecordBackColor", EID.Grid_SelectedRecordBackColor);
         m_IDNames.Add("Grid_SelectedRecordForegroundColor", EID.Grid_SelectedRecordForegroundColor);
         m_IDNames.Add("Grid_SelectedReminderBackColor", EID.Grid_SelectedReminderBackColor);
         m_IDNames.Add("Grid_SelectedReminderForegroundColor", EID.Grid_SelectedReminderForegroundColor);
         m_IDNames.Add("Grid_SpaceColor", EID.Grid_SpaceColor);
         m_IDNames.Add("Grid_LineColor", EID.Grid_LineColor);

         m_IDNames.Add("Grid_TimeScaleHeight", EID.Grid_TimeScaleHeight);
         m_IDNames.Add("Grid_TimeScaleFont", EID.Grid_TimeScaleFont);
         m_IDNames.Add("Grid_TimeScaleDateFont", EID.Grid_TimeScaleDateFont);
         m_IDNames.Add("Grid_TimeScaleBackColor", EID.Grid_TimeScaleBackColor);
         m_IDNames.Add("Grid_TimeScaleForegroundColor", EID.Grid_TimeScaleForegroundColor);
         m_IDNames.Add("Grid_TimeScaleLineColor", EID.Grid_TimeScaleLineColor);
         m_IDNames.Add("Grid_TimeScaleCurTimeLineColor", EID.Grid_TimeScaleCurTimeLineColor);

         m_IDNames.Add("Grid_ChNamesWidth", EID.Grid_ChNamesWidth);
         m_IDNames.Add("Grid_ChNamesFont", EID.Grid_ChNamesFont);
         m_IDNames.Add("Grid_ChNamesBackColor", EID.Grid_ChNamesBackColor);
         m_IDNames.Add("Grid_ChNamesForegroundColor", EID.Grid_ChNamesForegroundColor);
         m_IDNames.Add("Grid_ChNamesCurrentBackColor", EID.Grid_ChNamesCurrentBackColor);
         m_IDNames.Add("Grid_ChNamesCurrentForegroundColor", EID.Grid_ChNamesCurrentForegroundColor);

         m_IDLowNames.Clear();
         m_NamesID.Clear();
         // Derives the lowercase and reverse tables from m_IDNames, which must already be full.
         // Two names that differ only in case would make the lowercase Add throw.
         foreach (string s in m_IDNames.Keys)
         {
            EID v = (EID)m_IDNames[s];

            m_IDLowNames.Add(s.ToLower(), v);
            m_NamesID.Add(v, s);
         }

         // Every EID added to m_IDNames above also gets a type here. SetFromText relies on this,
         // since a missing type would fail its unboxing.
         m_IDTypes.Clear();
         m_IDTypes.Add(EID.FolderFont, EType.Font);
         m_IDTypes.Add(EID.FolderColor, EType.Color);
         m_IDTypes.Add(EID.FolderBackColor, EType.Color);
         m_IDTypes.Add(EID.ChannelFontColor, EType.Color);
         m_IDTypes.Add(EID.ChannelFont, EType.Font);
         m_IDTypes.Add(EID.ChannelNumberFont, EType.Font);
         m_IDTypes.Add(EID.SpaceHeight, EType.Int);
         m_IDTypes.Add(EID.BackColor, EType.Color);
         m_IDTypes.Add(EID.CurrentEventBackColor, EType.Color);
         m_IDTypes.Add(EID.CurrentEventInFocusBackColor, EType.Color);
         m_IDTypes.Add(EID.TimeFont, EType.Font);
         m_IDTypes.Add(EID.TimeColor, EType.Color);
         m_IDTypes.Add(EID.CaptionFont, EType.Font);
         m_IDTypes.Add(EID.CaptionColor, EType.Color);
         m_IDTypes.Add(EID.DesctiptionFont, EType.Font);
         m_IDTypes.Add(EID.DescriptionColor, EType.Color);
         m_IDTypes.Add(EID.AdditionDesctiptionFont, EType.Font);
         m_IDTypes.Add(EID.AdditionDescriptionColor, EType.Color);
         m_IDTypes.Add(EID.RecordMarkLineWidth, EType.Int);
         m_IDTypes.Add(EID.RecordMarkLineColor, EType.Color);
         m_IDTypes.Add(EID.ReminderMarkLineWidth, EType.Int);
         m_IDTypes.Add(EID.ReminderMarkLineColor, EType.Color);
         m_IDTypes.Add(EID.ArchiveMarkLineWidth, EType.Int);
         m_IDTypes.Add(EID.ArchiveMarkLineColor, EType.Color);
         m_IDTypes.Add(EID.bShowProgramsDuration, EType.Bool);

         m_IDTypes.Add(EID.Grid_ContentBackColor, EType.Color);
         m_IDTypes.Add(EID.Grid_ContentTextColor, EType.Color);
         m_IDTypes.Add(EID.Grid_Font, EType.Font);
         m_IDTypes.Add(EID.Grid_BackColor, EType.Color);
         m_IDTypes.Add(EID.Grid_ForegroundColor, EType.Color);
         m_IDTypes.Add(EID.Grid_ActiveBackColor, EType.Color);
         m_IDTypes.Add(EID.Grid_ActiveForegroundColor, EType.Color);
         m_IDTypes.Add(EID.Grid_RecordBackColor, EType.Color);
         m_IDTypes.Add(EID.Grid_RecordForegroundColor, EType.Color);
         m_IDTypes.Add(EID.Grid_ActiveRecordBackColor, EType.Color);
         m_IDTypes.Add(EID.Grid_ActiveRecordForegroundColor, EType.Color);
         m_IDTypes.Add(EID.Grid_ReminderBackColor, EType.Color);
         m_IDTypes.Add(EID.Grid_ReminderForegroundColor, EType.Color);
         m_IDTypes.Add(EID.Grid_ActiveReminderBackColor, EType.Color);
         m_IDTypes.Add(EID.Grid_ActiveReminderForegroundColor, EType.Color);
         m_IDTypes.Add(EID.Grid_SelectedBackColor, EType.Color);
         m_IDTypes.Add(EID.Grid_SelectedForegroundColor, EType.Color);
         m_IDTypes.Add(EID.Grid_SelectedRecordBackColor, EType.Color);
         m_IDTypes.Add(EID.Grid_SelectedRecordForegroundColor, EType.Color);
         m_IDTypes.Add(EID.Grid_SelectedReminderBackColor, EType.Color);
         m_IDTypes.Add(EID.Grid_SelectedReminderForegroundColor, EType.Color);
         m_IDTypes.Add(EID.Grid_SpaceColor, EType.Color);
         m_IDTypes.Add(EID.Grid_LineColor, EType.Color);

         m_IDTypes.Add(EID.Grid_TimeScaleHeight, EType.Int);
         m_IDTypes.Add(EID.Grid_TimeScaleFont, EType.Font);
         m_IDTypes.Add(EID.Grid_TimeScaleDateFont, EType.Font);
         m_IDTypes.Add(EID.Grid_TimeScaleBackColor, EType.Color);
         m_IDTypes.Add(EID.Grid_TimeScaleForegroundColor, EType.Color);
         m_IDTypes.Add(EID.Grid_TimeScaleLineColor, EType.Color);
         m_IDTypes.Add(EID.Grid_TimeScaleCurTimeLineColor, EType.Color);

         m_IDTypes.Add(EID.Grid_ChNamesWidth, EType.Int);
         m_IDTypes.Add(EID.Grid_ChNamesFont, EType.Font);
         m_IDTypes.Add(EID.Grid_ChNamesBackColor, EType.Color);
         m_IDTypes.Add(EID.Grid_ChNamesForegroundColor, EType.Color);
         m_IDTypes.Add(EID.Grid_ChNamesCurrentBackColor, EType.Color);
         m_IDTypes.Add(EID.Grid_ChNamesCurrentForegroundColor, EType.Color);
      }

      /// <summary>Значение в строковом виде
      /// </summary>
      private string WriteValueToString(EType type, object v)
      {
         // Called by GetText for each parameter; v must hold the CLR type that matches type, or
         // the cast throws.
         switch (type)
         {
            case EType.Int: return ((int)v).ToString();
            // Bool is written as 1 or 0, which ReadValueFromString reads back, since any text
            // other than 0 reads as true.
            case EType.Bool: return (bool)v ? "1" : "0";

            case EType.Color:
               {
                  // Alpha is masked off and six hex digits are written: a color with ARGB
                  // 0x80FF0000 becomes "#FF0000", and reading it back gives a fully opaque color.
                  return string.Format("#{0:X6}", ((Color)v).ToArgb() & 0x00ffffff);
               }
            case EType.Font:
               {
                  string style = "";
                  Font f = (Font)v;
                  FontStyle fs = f.Style;
                  // Style letters follow the order B, I, U, S; a regular font gives an empty
                  // style, such as "Arial:10:" at scale factor 1.
                  if ((fs & FontStyle.Bold) != 0) style += "B";
                  if ((fs & FontStyle.Italic) != 0) style += "I";
                  if ((fs & FontStyle.Underline) != 0) style += "U";
                  if ((fs & FontStyle.Strikeout) != 0) style += "S";

                  // Writes family:size:styles, for example "Arial:10:BI". The size is formatted
                  // with the current culture, so the separator may be ',' or '.'. It is written
                  // unscaled, since reading multiplies it by the UI scale factor.
                  return string.Format("{0}:{1}:{2}",
                     f.FontFamily.Name, f.Size / MeldaTraNet.CMyOptions._m.UI.m_ScaleF, style);
               }
         }
         // Reached only for a type value outside the four named members.
         return "";
      }

      /// <summary>
      /// NumberFormatInfo shared by all ParseToFloat calls and created on the first one.
      /// </summary>
      private static System.Globalization.NumberFormatInfo g_NumberFormatInfo = null; 

      public static float ParseToFloat(string str)
      {
         if (g_NumberFormatInfo == null)
         {
            // Copies the current culture's number format but forces ',' as the decimal separator,
            // so parsing no longer depends on the culture's own separator.
            g_NumberFormatInfo = (System.Globalization.NumberFormatInfo)
               System.Globalization.CultureInfo.CurrentCulture.NumberFormat.Clone();
            g_NumberFormatInfo.NumberDecimalSeparator = ",";
         }
         // Turns every '.' into ',', so "10.5" and "10,5" both parse as 10.5. A malformed number
         // throws FormatException, which the Font reader catches.
         str = str.Replace('.', ',');
         return float.Parse(str, g_NumberFormatInfo);
      }

      /// <summary>Значение из строки
      /// </summary>
      private object ReadValueFromString(EType type, string s)
      {  
         // Inverse of WriteValueToString, used by SetFromText. Bad input yields a fallback value
         // rather than an exception, except that Font returns null.
         switch (type)
         {
            case EType.Int:
               {
                  int v = 0;
                  // A failed parse leaves v at 0, so "abc" or an empty value reads as 0.
                  int.TryParse(s, out v);
                  return v;
               }
            // Only the exact text 0 gives false; "1", "yes" or an empty value give true.
            case EType.Bool: return s != "0";
            case EType.Color:
               {
                  if (s.Length > 0 && s[0] == '#')
                  {
                     int v = 0;
                     // A failed hex parse leaves v at 0, which becomes opaque black.
                     int.TryParse(s.Substring(1), System.Globalization.NumberStyles.HexNumber, null, out v);

                     // FromArgb(int) takes the top byte as alpha, which is 0 for six hex digits.
                     // Re-creating the color with alpha 255 makes it opaque, so "#FF0000" gives
                     // solid red.
                     return Color.FromArgb(255, Color.FromArgb(v));
                  }

                  // Text without a leading '#' gives Firebrick instead.
                  return System.Drawing.Color.Firebrick;
               }
            case EType.Font:
               {
                  try
                  {
                     string[] sfont = s.Split(':');
                     string name = sfont[0].Trim();
                     // The stored size is multiplied by the UI scale factor: "Arial:10:BI" at
                     // factor 1.5 gives a 15-point bold italic Arial. A value without a size part
                     // throws IndexOutOfRangeException and ends as null.
                     float size = ParseToFloat(sfont[1].Trim()) * MeldaTraNet.CMyOptions._m.UI.m_ScaleF;
                     // A scaled size of 1 point or less yields null.
                     if (size > 1)
                     {
                        FontStyle fs = FontStyle.Regular;
                        if (sfont.Length >= 3)
                        {
                           string st = sfont[2].Trim().ToUpper();
                           // Letters other than B, I, U and S are ignored, and case does not
                           // matter after ToUpper.
                           for (int i = 0; i < st.Length; i++)
                           {
                              switch (st[i])
                              {
                                 case 'B': fs |= FontStyle.Bold; break;
                                 case 'I': fs |= FontStyle.Italic; break;
                                 case 'U': fs |= FontStyle.Underline; break;
                                 case 'S': fs |= FontStyle.Strikeout; break;
                              }
                           }
                        }

                        // An unknown family name makes FontFamily throw ArgumentException, which
                        // the catch below turns into null.
                        return new Font(new FontFamily(name), size, fs, GraphicsUnit.Point);
                     }
                  }
                  catch
                  {
                  }
                  return null;
               }
         }
         // Only a type value outside the four named members reaches this fallback.
         return 0;
      }

      /// <summary>Параметры из текста
      /// </summary>
      private bool SetFromText(List<string> text)
      {
         // Replaces the whole list with the parameters read from text. The return value reports
         // whether parsing finished, and after an exception the list is left empty.
         try
         {
            if (m_IDLowNames.Count == 0) MakeHashTable();

            List.Clear();
            foreach (string str in text)
            {
               // A line must split into exactly two parts, so blank lines, lines without '=' and
               // values containing '=' are skipped.
               string[] par = str.Split('=');
               if (par.Length == 2)
               {
                  string vName = par[0].ToLower().Trim();
                  // Unknown names are skipped silently. For example, " TimeColor = #00FF00" is
                  // trimmed and lowercased to "timecolor" and read as a green Color.
                  if (m_IDLowNames.ContainsKey(vName))
                  {
                     EID id = (EID)m_IDLowNames[vName];
                     EType t = (EType)m_IDTypes[id];
                     object val = ReadValueFromString(t, par[1].Trim());
                     List.Add(new Parameter(id, t, val));
                  }
               }
            }
         }
         catch
         {
            List.Clear();
            return false;
         }

         return true;
      }
 
      /// <summary>
      /// Writes one Name=value line per parameter in list order, using the written-case names;
      /// duplicate parameters produce repeated lines.
      /// </summary>
      private List<string> GetText()
      {
         if (m_IDNames.Count == 0) MakeHashTable();

         List<string> s = new List<string>();
         foreach (Parameter par in List)
         {
            string value = WriteValueToString(par.Type, par.Value);
            s.Add(string.Format("{0}={1}", (string)m_NamesID[par.ID], value));
         }

         return s;
      }

      public void Dispose()
      {
         foreach (Parameter par in List)
         {
            switch (par.Type)
            {
               case EType.Font: break;
            }
         }
      }

      private static string m_FileName, m_UserFileName;

      /// <summary>
      /// Must run before EnumPresets, LoadPreset and SavePreset; until then both paths are null, so
      /// loads find nothing and saves return false.
      /// </summary>
      public static void Init(string fname)
      {
         m_FileName = fname;
         // The user file sits beside the shared one with .User.txt in place of the extension:
         // dir\Presets.txt gives dir\Presets.User.txt.
         m_UserFileName = System.IO.Path.GetDirectoryName(fname) + @"\" +
            System.IO.Path.GetFileNameWithoutExtension(fname) + ".User.txt";
      }

      /// <summary>
      /// Collects the caption of every preset header in one file into the two dictionaries, keyed
      /// by id, and ignores body lines. A missing file adds nothing, and a read error keeps what
      /// was collected so far.
      /// </summary>
      private static void EnumPresetsFile(string fname,
         StringDictionary gridHash, StringDictionary ListHash)
      {
         try
         {
            if (System.IO.File.Exists(fname))
            {
               using (System.IO.TextReader r = new System.IO.StreamReader(fname))
               {
                  string l = r.ReadLine();
                  while (l != null)
                  {
                     if (l.Length > 2 && l[0] == '=')
                     {
                        // A header "=grid=dark=Dark theme" splits into "", "grid", "dark" and
                        // "Dark theme"; at least four parts are needed. A caption containing '='
                        // keeps only its part before the first '='.
                        string[] v = l.Split('=');
                        if (v.Length > 3)
                        {
                           string id = v[2].Trim();
                           // Kind is compared case-insensitively, and any kind other than grid,
                           // including list or a misspelling, goes to ListHash. A later header
                           // with the same id overwrites the earlier caption.
                           if (v[1].ToLower() == "grid")
                              gridHash[id] = v[3];
                           else
                              ListHash[id] = v[3];
                        }
                     }
                     l = r.ReadLine();
                  }
               }
            }
         }
         catch
         {
         }
      }

      /// <summary>
      /// Both dictionaries are cleared first. The user file is read before the shared one, so when
      /// both hold the same id the shared file's caption is kept. StringDictionary keys are
      /// case-insensitive, so ids that differ only in case merge.
      /// </summary>
      public static void EnumPresets(StringDictionary gridHash, StringDictionary ListHash)
      {
         gridHash.Clear(); ListHash.Clear(); 

         EnumPresetsFile(m_UserFileName, gridHash, ListHash);
         EnumPresetsFile(m_FileName, gridHash, ListHash);
      }

      /// <summary>
      /// Returns the section whose header id matches id. Failing that, it returns the section whose
      /// id matches defID, or null when neither gives a line or on any error. The file's id is
      /// lowercased before comparing but id and defID are not, so only lowercase arguments can
      /// match. Only the id is matched: the header kind is ignored, and type only sets the result's
      /// ListType.
      /// </summary>
      public static RParams LoadPresetFile(string fname, EListType type,
         string id, string defID)
      {
         try
         {
            if (System.IO.File.Exists(fname))
            {
               List<string> def = new List<string>();
               bool isDefID = false;

               using (System.IO.TextReader r = new System.IO.StreamReader(fname))
               {
                  // For a file holding "=list=dark=Dark", "BackColor=#000000", "" and then
                  // "=list=light=Light", id "dark" gathers two lines and returns at the light
                  // header with one parameter.
                  string l = r.ReadLine();
                  List<string> cur = null; 
                  while (l != null)
                  {
                     // Header lines need at least four '='-separated parts, as in EnumPresetsFile;
                     // shorter '=' lines are neither data nor section breaks.
                     if (l.Length > 2 && l[0] == '=')
                     {
                        string[] v = l.Split('=');
                        if (v.Length > 3)
                        {
                           // The first full header after the target section ends it, and the
                           // target is returned at once even when it gathered no lines, giving an
                           // empty set.
                           if (cur != null)
                           {
                              RParams prm = new RParams(type);
                              prm.SetFromText(cur);
                              return prm;
                           }
                           else
                           {
                              // isDefID is recomputed at every header, so def collects only the
                              // default section's own lines. If id and defID name the same
                              // section, both lists collect it.
                              isDefID = v[2].ToLower() == defID;
                              if (v[2].ToLower() == id)
                              {
                                  cur = new List<string>();
                              }
                           }
                        }
                     }
                     else
                     {
                        // Every non-header line, blank ones included, is gathered; SetFromText
                        // later skips lines that are not Name=value.
                        if (cur != null) 
                           cur.Add(l);

                        if (isDefID) def.Add(l);
                     }
                     l = r.ReadLine();
                  }

                  // A target section that runs to the end of the file is returned only if it
                  // gathered a line; otherwise the default section is tried.
                  if (cur != null && cur.Count > 0)
                  {
                     RParams prm = new RParams(type);
                     prm.SetFromText(cur);
                     return prm;
                  }
               }

               // The default section is used only when no target was returned; its lines may come
               // from before or after the target's position in the file.
               if (def.Count > 0)
               {
                  RParams prm = new RParams(type);
                  prm.SetFromText(def);
                  return prm;
               }
            }
         }
         catch
         {
         }

         // A missing file, no usable section or a read error all end here.
         return null;
      }


      /// <summary>
      /// The user file is tried first and wins even when its result came from its default section,
      /// so the shared file is read only when the user file gives null.
      /// </summary>
      public static RParams LoadPreset(EListType type, string id, string defID)
      {
         RParams prm = LoadPresetFile(m_UserFileName, type, id, defID);
         if (prm == null)
            prm = LoadPresetFile(m_FileName, type, id, defID);

         return prm;
      }

      /// <summary>
      /// Writes to the shared file only. The preset's lines are sorted, preceded by the header
      /// "=kind=id=caption" and followed by a blank line, and placed first. All other lines of the
      /// file are copied after it. Returns false when the file could not be written.
      /// </summary>
      public static bool SavePreset(RParams prm, string id, string caption)
      {
         // List writes kind "list" and Grid writes "grid"; LoadPresetFile ignores this kind, but
         // the replace step below matches on it.
         string t = prm.ListType == EListType.List ? "list" : "grid";

         try
         {
            List<string> lst = prm.GetText();

            // Sorting puts the Name=value lines in alphabetical order by name before the header is
            // inserted at position 0.
            lst.Sort();
            lst.Insert(0, string.Format("={0}={1}={2}", t, id, caption));
            // The trailing blank line separates this preset from the copied content.
            lst.Add("");

            if (System.IO.File.Exists(m_FileName))
            {
               string[] str = System.IO.File.ReadAllLines(m_FileName);
               // isFind marks whether the scan is inside the old copy of this preset. It turns on
               // at a matching header and off at any other full header, so the old header and body
               // are dropped while every other line keeps its order.
               bool isFind = false;
               foreach (string s in str)
               {
                  if (s.Length > 2 && s[0] == '=')
                  {
                     string[] ss = s.Split('=');
                     if (ss.Length > 3)
                     {
                        // Kind is matched case-insensitively but id must match exactly, so a
                        // header whose id differs only in case is kept as a separate section.
                        if (ss[1].ToLower() == t && id == ss[2])
                        {
                           isFind = true;
                        }
                        else
                           isFind = false;
                     }
                  }

                  if (!isFind) lst.Add(s);
               }
            }

            // The whole file is rewritten from lst; an exception from reading, converting values
            // or writing makes the method return false.
            System.IO.File.WriteAllLines(m_FileName, lst.ToArray());
         }
         catch
         { 
            return false;
         }
         return true;
      }
   }
}
