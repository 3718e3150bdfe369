/*
 * Internal type; IPerl aliases Iperl, both zero; S640 is 2.
 */
namespace MELSAVIA.UI.ResultsMI
{
    enum WMType { Iperl, S620, S640, IPerl = Iperl }
}
