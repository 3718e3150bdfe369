/*
 * Anything that accepts a meter state received for a serial number.
 */
namespace MELSAVIA.Rig.GenericDevices
{
    public interface IReceivesDataFromRadio
    {
        void WMStateReceived(string serialNr, double wmState);
    }
}
