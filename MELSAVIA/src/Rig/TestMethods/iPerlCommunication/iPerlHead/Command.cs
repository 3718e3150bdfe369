namespace MELSAVIA.Rig.TestMethods.iPerlCommunication.iPerlHead
{
    // For SIRT
    public enum Command : byte {SetActiveMode=6, SetTestMode=7}
}
