/*
 * Keeps up to four registered region-of-interest parameter strings and the latest angle results,
 * guarded by a lock on the instance. A handle is a region's one-based registration position, so
 * handle 1 reads roiParams[0] and Angles[0]. An invalid handle yields an empty string or zero.
 */
using System;
using System.Collections.Generic;

namespace MELSAVIA.Rig.Network.Camera.CLP1611
{
	public class RoisAndResults
	{
		public const int MaxRegisteredRois = 4;

		public long CameraTimeMs;
		public int[] Angles;

		private IList<string> roiParams;

		public int RegisteredRoisCount { get { return roiParams.Count; } }


		public RoisAndResults()
		{
			Angles = new int[MaxRegisteredRois];
			roiParams = new List<string>();
		}

		public void ClearRoiParams()
		{
			lock (this)
			{
				roiParams.Clear();
			}
		}

		/// <summary>
		/// Returns the new handle, or 0 once four regions are held. Duplicate strings get separate
		/// handles.
		/// </summary>
		public int RegisterRoi(string roiParam)
		{
			lock (this)
			{
				if (roiParams.Count >= MaxRegisteredRois)
				{
					return 0;
				}
				roiParams.Add(roiParam);
				return roiParams.Count;
			}
		}

		public string GetRoiParams(int roiHandle)
		{
			lock (this)
			{
				if ((roiHandle > 0) && (roiHandle <= roiParams.Count))
				{
					return roiParams[roiHandle - 1];
				}

				return string.Empty;
			}
		}

		public void SetResults(long timeMs, int[] angles)
		{
			lock (this)
			{
				CameraTimeMs = timeMs;
				// Copies at most four angles. A two-element array updates only Angles[0] and
				// Angles[1], and the rest keep their earlier values.
				for (int i = 0; i < Math.Min(angles.Length, Angles.Length); i++)
				{
					Angles[i] = angles[i];
				}
			}
		}

		public int GetResult(int roiHandle, out long timeMs)
		{
			lock (this)
			{
				if ((roiHandle > 0) && (roiHandle <= roiParams.Count))
				{
					timeMs = CameraTimeMs;
					return Angles[roiHandle - 1];
				}

				timeMs = 0;
				return 0;
			}
		}
	}
}
