/*
 * Each _incl_05 member sits five above its base, e.g. Standard 1, Standard_incl_05 6; Count is 17.
 */
namespace MELSAVIA.Rig.TestMethods.iPerlCommunication
{
    public enum Q2CorrType { None, Standard, Valvanix, Greece, RL, LR, Standard_incl_05, Valvanix_incl_05, Greece_incl_05, RL_incl_05, LR_incl_05, Update, ConditionalUpdate, ConditionalUpdateRL, ConditionalUpdateLR, UpdateBothQ2FactorsTestRLDir, UpdateBothQ2FactorsTestLRDir, Count }
}
