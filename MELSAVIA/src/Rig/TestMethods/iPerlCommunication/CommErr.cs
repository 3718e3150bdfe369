/*
 * Twenty error codes, None zero; values differ from S640Communication.CommErr, e.g.
 * HeadDisabledByUser 18 versus 2, so convert by name, not number.
 */
using MELSAVIA.Rig.Generic;
using Common;

namespace MELSAVIA.Rig.TestMethods.iPerlCommunication
{
    public enum CommErr 
    { 
        None, 
        CommFailed, 
        OpenPort,
        Read,
        Read1, 
        Read2, 
        Read3, 
        Read4, 
        Write, 
        ReadAfterWrite,
        CmdActive, 
        CmdTest, 
        Verify, 
        WrongIPerlType, 
        OutOfRange,
        Q2OutOfRange,
        MissingTest, 
        RFPowerRecordMissing, 
        HeadDisabledByUser, 
        WrongArguments
    }

}
