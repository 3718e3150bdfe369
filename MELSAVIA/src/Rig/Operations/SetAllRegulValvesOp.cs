/*
 * Drives several regulating valves at once by building one position operation per valve and
 * forwarding Start, Run and Stop to each of them. Run combines the child results into Error,
 * AllPositionsReached or None.
 */
using System.Collections.Generic;
using MELSAVIA.Rig.GenericDevices;
using System;
using log4net;

namespace MELSAVIA.Rig.Operations
{
	public class SetAllRegulValvesOp : IOperation
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(SetAllRegulValvesOp));

		private int rvCount;
		private IOperation[] setRVPosOps;

		public override string ToString()
		{
			return string.Format("SetAllRegulValvesOp()");
		}

		/// <summary>
		/// Set all the Ps25 regul valves at the specified positions with 3% tolerance
		/// </summary>
		/// <param name="regulValves">List of Ps25's Regulating valves</param>
		/// <param name="positions">The list of positions</param>
		/// <param name="timeout">Timeout in seconds from now when operation should be Timeouted</param>
		public SetAllRegulValvesOp(IList<IRegValve> regulValves, IList<float> positions, int timeout)
		{
			// With no valves, the child array stays null and every loop runs zero times, so Run
			// returns AllPositionsReached on its first call.
			if (regulValves == null || regulValves.Count == 0)
			{
				rvCount = 0;
				return;
			}
			rvCount = regulValves.Count;

			// A null list and a list whose length differs from the valve count both throw
			// ArgumentNullException.
			if (positions == null || positions.Count != rvCount)
			{
				throw new ArgumentNullException("positions");
			}

			setRVPosOps = new IOperation[rvCount];
			for (int i = 0; i < rvCount; i++)
			{
				// Each valve gets a window of plus or minus 3 around its target, so a target of 50
				// accepts 47 to 53.
				const float TOL = 3f;
				float minpos = positions[i] - TOL;
				float maxpos = positions[i] + TOL;
				setRVPosOps[i] = regulValves[i].SetRegValvePositionOp(minpos, maxpos, timeout);
			}
		}

		public void Start()
		{
			for (int i = 0; i < rvCount; i++)
			{
				setRVPosOps[i].Start();
			}
		}

		public Event Run()
		{
			bool positionReached = true;
			bool err = false;
			bool argErr = false;

			// Every child is polled on each call, even after one fails. OpArgumentError and
			// RegulValveTimeOut are reported as the same Error result as Error itself.
			for (int i = 0; i < rvCount; i++)
			{
				Event ev = setRVPosOps[i].Run();
				if (ev == Event.Error)
				{
					err = true;
				}
				else if (ev == Event.OpArgumentError)
				{
					argErr = true;
				}
				else if (ev == Event.RegulValveTimeOut)
				{
					argErr = true;
				}
				else if (ev != Event.PositionReached)
				{
					positionReached = false;
				}
			}

			if (err)
			{
				return Event.Error;
			}
			if (argErr)
			{
				return Event.Error;
			}
			if (positionReached)
			{
				return Event.AllPositionsReached;
			}
			return Event.None;
		}

		public void Stop()
		{
			for (int i = 0; i < rvCount; i++)
			{
				setRVPosOps[i].Stop();
			}
		}
	}
}
