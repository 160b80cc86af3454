/*
 * Base control for EPG views: it reaches the storage through EPGChannelListHelperParams, queues
 * storage change notifications under a lock, and offers virtual hooks whose defaults do nothing or
 * return null. CreateByID maps an ERender value to a concrete view. The m_bHandlersAssigned flag
 * keeps subscribing and unsubscribing balanced however often Init, handle creation, handle
 * destruction and Dispose run.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using BaseTypes;
using EPG.Data;
using IPDev.Skins;

namespace EPG.UI
{
	/// <summary>
	/// Base class for the EPG views. It subscribes to storage events in Init and again when the
	/// handle is re-created, and unsubscribes when the handle is destroyed or the view disposed.
	/// </summary>
	public class BaseEpgRender : SkinUserControl
	{
		/// <summary>
		/// Read both when subscribing and when unsubscribing, so set it before Init; changing it
		/// while subscribed makes the two steps disagree about the scheduler registration.
		/// </summary>
		protected bool m_schedulerFunctions = false;
		public bool SchedulerFunctions
		{
			get { return m_schedulerFunctions; }
			set { m_schedulerFunctions = value; }
		}
		public bool DescriptionAutoSize
		{
			get { return m_DescriptionAutoSize; }
			set { m_DescriptionAutoSize = value; }
		}
		protected bool m_DescriptionAutoSize = true;
		protected LanguageID m_DefaultLanguageID = LanguageID.Default();
		protected IEpgRenderBackAPI EpgRenderBackAPI;
		protected EPGChannelListHelperParams EPGChannelListHelperParams;
		/// <summary>
		/// Only appended to here; subclasses that drain it should take the same lock.
		/// </summary>
		protected List<EpgDataChangedEventArgs> m_UpdateList = new List<EpgDataChangedEventArgs>();
		
		public BaseEpgRender()
		{
			this.HandleCreated += EpgTable_HandleCreated;
			this.HandleDestroyed += EpgTable_HandleDestroyed;
			// Disposing unsubscribes as well; the flag makes a repeated unsubscribe a no-op.
			this.Disposed += delegate { UnAssignEventHandlers(); };
		}
		
		protected virtual void DestoryAllGdiResources()
		{
		}
		
		#region SelectionChangedEvent
		public delegate void SelectionChangedEvent(BaseEpgRender render, EpgEvent ev);
		public event SelectionChangedEvent SelectionChanged;
		internal void RaiseSelectionChangedEvent(EpgEvent ev)
		{
			if (SelectionChanged != null)
				SelectionChanged(this, ev);
		}
		#endregion

		public virtual ERender GetRenderType()
		{
			return ERender.None;
		}
		
		/// <summary>
		/// Returns null for ERender.None and any value not listed.
		/// </summary>
		public static BaseEpgRender CreateByID(ERender render)
		{
			switch (render)
			{
				case ERender.EpgCaptionsList: return new MagazineListDesctiptionEpgRender();
				case ERender.Grid: return new GridEpgRender();
				case ERender.EpgMagazineList: return new MagazineListEpgRender();
				default: return null;
			}
		}

		public ContextMenuStrip EventContextMenu;
	
		public ImageList ChannelTypesImageList;
		
		public virtual void Init(EPGChannelListHelperParams p, IEpgRenderBackAPI EpgRenderBack)
		{
			// A second Init first lets go of the storage it was given before.
			UnAssignEventHandlers();
			EpgRenderBackAPI = EpgRenderBack;
			EPGChannelListHelperParams = p;
			// Subscriptions are made here, not only in HandleCreated. They need EpgStorage,
			// which only exists after p is set.
			EpgTable_HandleCreated(null, null);
		}
		
		public virtual string GetSettingsKeyName()
		{
			return "noname";
		}
		
		public virtual StringDictionary GetSettingsForSave()
		{
			return null;
		}
		
		public virtual void SetSettingForLoad(Dictionary<string, string> t)
		{
		}
		
		public ChannelID CurrentChannelID
		{
			// lock throws ArgumentNullException while EpgStorage is null, i.e. before Init; with
			// the base GetCurrentEpgChannel returning null, the result is an empty ChannelID.
			get { lock (EpgStorage) return (GetCurrentEpgChannel() != null)?GetCurrentEpgChannel().OrigenalChannel.m_ID:new ChannelID(); }
		}

		/// <summary>
		/// Gives MinValue when there is no current event, which the base class always reports.
		/// </summary>
		public DateTime CurrentEpgEventTime
		{ get { lock (EpgStorage) return GetCurrentEpgEvent()==null?DateTime.MinValue:GetCurrentEpgEvent().UtcTime; } }

		public virtual void Goto(ChannelID id, DateTime time)
		{ }
		
		public virtual void SendKey(Keys keyData, ref bool request_close)
		{ }
		
		public LanguageID GetDefaultLanguageID()
		{ return m_DefaultLanguageID; }
		
		public virtual void SetDefaultLanguageID(LanguageID id)
		{ m_DefaultLanguageID = id; }
		
		public virtual void SetZoom(int pesent)
		{ }
		
		public virtual EpgChannel GetCurrentEpgChannel()
		{ return null; }
		
		public virtual EpgEvent GetCurrentEpgEvent()
		{ return null; }
		
		/// <summary>
		/// Subscriptions are not moved here; they stay on whichever storage was current when
		/// AssignEventHandlers ran.
		/// </summary>
		public virtual void UpdateChannelList(EPGChannelListHelperParams p)
		{
			EPGChannelListHelperParams = p;
		}
		
		public virtual List<EpgChannel> GetEpgChannelList()
		{ return null; }
		
		public virtual bool FindText(string text, bool IgnoreCase, bool bNext)
		{ return false; }
		
		public virtual void GetParameters(RParams p)
		{}
		
		public virtual void SetParameters(RParams p)
		{}

		
		[SkinProperty(false)]
		public EpgDataStorage EpgStorage
		{
			get
			{
				if (EPGChannelListHelperParams == null)
					return null;
				return EPGChannelListHelperParams.Storage;
			}
		}
		
		/// <summary>
		/// Assignments are ignored; reading always returns the storage from the current parameters.
		/// </summary>
		[SkinProperty(false)]
		public object SourceEpgStorage
		{
			get
			{
				return EpgStorage;
			}
			set
			{
			}
		}

		/// <summary>
		/// Guards against double subscription, since both Init and HandleCreated call
		/// AssignEventHandlers.
		/// </summary>
		private bool m_bHandlersAssigned = false;

		private void AssignEventHandlers()
		{
			if (m_bHandlersAssigned)
				return;
			// If the handle is created before Init, EpgStorage is null and this throws;
			// HandleCreated swallows it, the flag stays false, and Init subscribes later.
			EpgStorage.DataChangedEvent += OnUpdateEpgEvent;
			EpgStorage.ChannelChangedEvent += OnChannelChangedEvent;
			m_bHandlersAssigned = true;
			if (m_schedulerFunctions)
				EpgRenderBackAPI.IEpgRenderBackAPI_SchedulerTableChanged_EventRegistration(OnSchedulerListChanged);
		}
		
		private void UnAssignEventHandlers()
		{
			if (!m_bHandlersAssigned)
				return;
			EpgStorage.DataChangedEvent -= OnUpdateEpgEvent;
			EpgStorage.ChannelChangedEvent -= OnChannelChangedEvent;
			m_bHandlersAssigned = false;
			if (m_schedulerFunctions)
				EpgRenderBackAPI.IEpgRenderBackAPI_SchedulerTableChanged_EventUnRegistration(OnSchedulerListChanged);
		}
		
		/// <summary>
		/// Static, so it affects every instance; when true, handle creation and destruction neither
		/// subscribe, unsubscribe nor free GDI resources.
		/// </summary>
		public static bool MyDesignMode = false;
		
		private void EpgTable_HandleCreated(object sender, EventArgs e)
		{
			if (MyDesignMode)
				return;
			try
			{
				AssignEventHandlers();
			}
			catch (Exception){}
		}
		private void EpgTable_HandleDestroyed(object sender, EventArgs e)
		{
			if (MyDesignMode)
				return;
			// Exceptions from unsubscribing are swallowed.
			DestoryAllGdiResources();
			try
			{
				UnAssignEventHandlers();
			}
			catch (Exception){}
		}
		
		/// <summary>
		/// The base handler only queues the change.
		/// </summary>
		protected virtual void OnUpdateEpgEvent(EpgDataStorage storage, EpgDataChangedEventArgs e)
		{
			lock (m_UpdateList)
			{
				m_UpdateList.Add(e);
			}
		}
		
		protected virtual void OnChannelChangedEvent(EpgDataStorage storage, EpgChannelChangedEventArgs args)
		{
		}
		
		protected virtual void OnSchedulerListChanged(object sender, EventArgs e)
		{
		}
		
		/// <summary>
		/// Builds demo parameters and goes to the first demo channel at the current UTC time; cl[0]
		/// requires the demo storage to hold at least one channel.
		/// </summary>
		internal void InitDemo()
		{
			EPGChannelListHelperParams p = new EPGChannelListHelperParams();
			p.ChannelNumberMode = EChannelNumberMode.Number;
			p.Storage = EpgDataStorage.MakeDemo();
			p.Tag = null;
			p.ChannelsFilter = EChannelsFilter.AllFromFromMgazine;
			Init(p, new EpgRenderBackAPIDemo());
			List<EpgChannel> cl = new List<EpgChannel>();
			p.Storage.GetListCopy(cl);
			Goto(cl[0].OrigenalChannel.m_ID, CrossPlatformCpp.ChannelTime.UtcNow());
		}
	}
}
