using ExchangeHub.Task;

namespace ExchangeHub
{
	/// <summary>
	/// Runs the background exchange tasks of the program. Nothing here reaches the network, so
	/// starting only notes it in the log.
	/// </summary>
	public class TaskManager
	{
		public static TaskManager _m = new TaskManager();
		/// <summary>
		/// Written to the trace output.
		/// </summary>
		public Tools.LogFile m_Log = new Tools.LogFile();

		public void Start(TaskManagerStartParams startParams)
		{
			m_Log.WriteLine("TaskManager started");
		}
	}
}
