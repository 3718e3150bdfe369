/*
 * Keeps up to four ROI parameter strings and the latest camera result, made of one time value and
 * one angle per ROI slot. RegisterRoi returns a 1-based handle that indexes both the parameter
 * list and the Angles array. The registration, lookup and result methods all lock the instance.
 */
using System.Collections.Generic;

namespace MELSAVIA.Rig.Network.Camera.KeyenceIV3G120
{
    public class RoisAndResults
    {
        public const int MaxRegisteredRois = 4;
        private IList<string> roiParams;

        public long CameraTimeMs;
        public int[] Angles;

        #region property
        public int RegisteredRoisCount { get { return roiParams.Count; } }
        #endregion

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

        #region ROI parameters
        /// <summary>
        /// Returns 0 when four ROIs are already registered, otherwise the new count as the handle:
        /// the third call returns 3 and a fifth returns 0. Duplicate strings are accepted.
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
        #endregion

        #region Results
        /// <summary>
        /// Copies only as many angles as both arrays hold. Extra input is dropped and unfilled
        /// slots keep old values, so passing two angles leaves Angles[2] and Angles[3] unchanged.
        /// </summary>
        public void SetResults(long timeMs, int[] angles)
        {
            lock (this)
            {
                CameraTimeMs = timeMs;
                for (int i = 0; i < System.Math.Min(angles.Length, Angles.Length); ++i)
                {
                    Angles[i] = angles[i];
                }
            }
        }

        /// <summary>
        /// A handle outside 1..count gives angle 0 and time 0, the same as a real zero result.
        /// ClearRoiParams does not reset Angles, so newly registered handles return old angles
        /// until SetResults runs.
        /// </summary>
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
        #endregion
    }
}
