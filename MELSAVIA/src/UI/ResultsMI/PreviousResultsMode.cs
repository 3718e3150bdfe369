/*
 * Three modes; Show is zero and the default.
 */
namespace MELSAVIA.UI.ResultsMI
{
    public enum PreviousResultsMode { Show, Reload, Fix };
}
