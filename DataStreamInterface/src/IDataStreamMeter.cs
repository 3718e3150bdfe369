namespace DataStreamInterface
{
    /// <summary>
    /// Contract for one or more data stream meters, each addressed by meterIx, its position in the
    /// list of available meters. The All variants act on every meter at once. StopMeasurementAll
    /// reports one stored frame count per stopped meter. Every bool method reports success or
    /// failure instead of throwing, so callers must check the result before going on. A usual order
    /// is OpenConnection, then StartMeasurement, then StopMeasurement, which gives the stored frame
    /// count, then GetID and GetFrames to read back, then CloseConnection. Frame times and volumes
    /// are in the units from GetTimeUnits and GetVolumeUnits. Each value in DataFrame.Quantity is
    /// in the unit from GetQuantityUnits for that index. GetQuantityUnits and GetQuantityCaption
    /// accept 0 to GetQuantitiesCount()-1. GetID matches a time offset to within 1 ms and returns
    /// -1 when no frame matches, so test for -1 before passing the result to GetFrames.
    /// </summary>
    public interface IDataStreamMeter
    {
        /// <summary>
        /// Returns the number of DataStream DLL's present on this machine.
        /// </summary>
        /// <returns>Returns number >0 if there is at least one DataStream DLL.</returns>
        int GetMetersCount();

        /// <summary>
        /// Get the current state of the meter.
        /// </summary>
        /// <param name="meterIx">Meter number in the list of available meters.</param>
        /// <param name="state">State from list of states.</param>
        /// <param name="parameter">Optional parameter for state settings.</param>
        /// <returns>Returns true in case of success.</returns>
        bool GetState(int meterIx, out int state, out string parameter);

        /// <summary>
        /// Set new state.
        /// </summary>
        /// <param name="meterIx">Meter number in the list of available meters.</param>
        /// <param name="state">New State from list of states.</param>
        /// <param name="parameter">State parameter if any available.</param>
        /// <returns>Returns true in case of success.</returns>
        bool SetState(int meterIx, int state, string parameter);

        /// <summary>
        /// Set new state for all meters.
        /// </summary>
        /// <param name="state">Set new state from the list of states to all meters.</param>
        /// <param name="parameter">State parameter if any available.</param>
        /// <returns>Returns true in case of success.</returns>
        bool SetStateAll(int state, string parameter);

        /// <summary>
        /// Open connection to the instrument and validate instrument connection.
        /// </summary>
        /// <param name="meterIx">Meter number in the list of available meters.</param>
        /// <param name="connectionParameters">Communication port settings if any necessary.</param>
        /// <param name="meterId">Instrument identifier, serial number.</param>
        /// <returns>Returns true in case of success.</returns>
        bool OpenConnection(int meterIx, string connectionParameters, out string meterId);

        /// <summary>
        /// Start to stream data frames from the instrument.
        /// </summary>
        /// <param name="meterIx">Meter number in the list of available meters.</param>
        /// <returns>Returns true in case of success.</returns>
        bool StartMeasurement(int meterIx);

        /// <summary>
        /// Start data streaming from all meters.
        /// </summary>
        /// <returns>Returns true in case of success.</returns>
        bool StartMeasurementAll();

        /// <summary>
        /// Stop data streaming from a particular meter.
        /// </summary>
        /// <param name="meterIx">Meter number in the list of available meters.</param>
        /// <param name="storedFramesCount">Number of data frames stored.</param>
        /// <returns>Returns true in case of success.</returns>
        bool StopMeasurement(int meterIx, out long storedFramesCount);

        /// <summary>
        /// Stop data streaming from all meters.
        /// </summary>
        /// <param name="storedFramesCounts">Array of the number of data frames stored by each stopped meter.</param>
        /// <returns>Returns true in case of success.</returns>
        bool StopMeasurementAll(out long[] storedFramesCounts);

        /// <summary>
        /// Close connection to this meter.
        /// </summary>
        /// <param name="meterIx">Meter number in the list of available meters.</param>
        /// <returns>Returns true in case of success.</returns>
        bool CloseConnection(int meterIx);

        /// <summary>
        /// Close connection to all meters.
        /// </summary>
        /// <returns>Returns true in case of success.</returns>
        bool CloseConnectionAll();

        /// <summary>
        /// Brute-force shutdown of communication interface.
        /// </summary>
        /// <returns>Returns true in case of success.</returns>
        bool Shutdown();

        /// <summary>
        /// Provide Time unit currently used by data stream interface.
        /// </summary>
        /// <returns>Time units.</returns>
        Unit GetTimeUnits();

        /// <summary>
        /// Provide Volume unit currently used by data stream interface.
        /// </summary>
        /// <returns>Volume units.</returns>
        Unit GetVolumeUnits();

        /// <summary>
        /// Provide the number of measured quantities generated in data slots.
        /// </summary>
        /// <returns>Number of measured quantities.</returns>
        int GetQuantitiesCount();

        /// <summary>
        /// Provide units of this measured quantity, currently used by data stream interface.
        /// These units apply for data quantity slots (quantity.index >=0).
        /// </summary>
        /// <param name="quantityNr">Quantity number. Valid range: 0...GetQuantitiesCount()-1</param>
        Unit GetQuantityUnits(int quantityNr);

        /// <summary>
        /// Provide data caption of this measured quantity.
        /// Caption is the name for this quantity such as "Volume" or "CO2" or Temperature etc.
        /// </summary>
        /// <param name="quantityNr">Valid range: 0...GetQuantitiesCount()-1</param>
        string GetQuantityCaption(int quantityNr);

        /// <summary>
        /// Take data frames from the stack: particular ID and the following ones in matching intervals.
        /// </summary>
        /// <param name="meterIx">Meter number in the list of available meters.</param>
        /// <param name="id">ID of the first data frame to be taken.</param>
        /// <param name="count">Number of frames taken including the start ID.</param>
        DataFrame[] GetFrames(int meterIx, long id, int count);

        /// <summary>
        /// Check if a data frame with this time was recorded, please take with high precision.
        /// </summary>
        /// <param name="meterIx">Meter number in the list of available meters.</param>
        /// <param name="time">Time offset, matching precision 1 ms.</param>
        /// <returns>ID of the data frame recorded at this Time offset. 
        /// If not time offset is matching, return -1.</returns>
        long GetID(int meterIx, double time);
    }
}
