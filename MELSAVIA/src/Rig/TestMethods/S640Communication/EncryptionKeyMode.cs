/*
 * Three key modes; the first, value zero, is the default.
 */
using MELSAVIA.Rig.TestMethods.iPerlCommunication;

namespace MELSAVIA.Rig.TestMethods.S640Communication
{
    public enum EncryptionKeyMode { AlrenoKey, CustomerKey, IndividualKey }
}
