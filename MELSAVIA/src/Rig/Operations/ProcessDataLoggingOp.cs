using log4net;
using MELSAVIA.Rig.Sequences;

namespace MELSAVIA.Rig.Operations
{
	/// <summary>
	/// Log process data operation
	/// </summary>
	public class ProcessDataLoggingOp : IOperation
	{
		/// <summary>
		/// Logger to use
		/// </summary>
		private readonly ILog logger;

		/// <summary>
		/// Sequence base for devices
		/// </summary>
		private readonly SequenceBase sequenceBase;

		/// <summary>
		/// Chooses LogProcessDataHeatMeters instead of LogProcessData for every entry.
		/// </summary>
		private readonly bool heatMeters;


		/// <summary>
		/// Constructor for operation
		/// </summary>
		/// <param name="logger">Logger to use</param>
		/// <param name="sequenceBase">Sequence base</param>
		public ProcessDataLoggingOp(ILog logger, SequenceBase sequenceBase) : this(logger, sequenceBase, false) { }

		/// <summary>
		/// Constructor for operation
		/// </summary>
		/// <param name="logger">Logger to use</param>
		/// <param name="sequenceBase">Sequence base</param>
		/// <param name="heatMeters"><see langword="true"/> to use heat meters logging method</param>
		public ProcessDataLoggingOp(ILog logger, SequenceBase sequenceBase, bool heatMeters)
		{
			this.logger = logger;
			this.sequenceBase = sequenceBase;
			this.heatMeters = heatMeters;
		}

		#region Implementation of IOperation

		/// <summary>
		/// It is called for every new started IOperation
		/// </summary>
		public void Start()
		{
			// One entry is written at start, so a state that is left at once still logs a sample.
			if (heatMeters)
			{
				sequenceBase.LogProcessDataHeatMeters(logger);
			}
			else
			{
				sequenceBase.LogProcessData(logger);
			}
		}

		/// <summary>
		/// First kind of usage. Everytime when StateMachine need to loop through the Op instance, without any new event
		/// </summary>
		/// <returns></returns>
		public Event Run()
		{
			// Logs again on every poll, so the logging rate follows how often the state machine
			// calls Run.
			if (heatMeters)
			{
				sequenceBase.LogProcessDataHeatMeters(logger);
			}
			else
			{
				sequenceBase.LogProcessData(logger);
			}

			// Never raises an event itself; the state must be left through another operation's
			// event.
			return Event.None;
		}

		#endregion

		/// <summary>
		/// It is called by StateMachine whenever new event is launched. Also if new IOperation is started, Stop is triggered first before finishing previous operation
		/// </summary>
		public void Stop() { }
	}
}
