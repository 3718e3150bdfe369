/*
 * Numbers log output layouts explicitly from 0 to 19, followed by two unnumbered markers.
 */
namespace Results.Output
{
    public enum LogType
    {
        Just_Q3Q2Q1 = 0,
        Just_Q3Q2Q1_Alt = 1,
        Just_Q3Q2adjQ1 = 2,
        Just_Q3Q2adjQ1_Alt = 3,
        JustA0A4_Q3Q2adjQ1 = 4,
        JustA0A4_Q3Q2Q1 = 5,
        JustA0_Q3Q2Q1 = 6,
        VALVANIX = 7,
        VALVANIX_wo_Q2 = 8,
        Lordetro = 9,
        Lordetro_smart = 10,
        Lordetro_Repeatability = 11,
        Lordetro_EMP_DN15 = 12,
        Lordetro_EMP_DN20 = 13,
        Lordetro_EMP_DN32 = 14,
        Lordetro_EMP_DN40 = 15,
        Greece = 16,
        S620 = 17,
        S620_Alt = 18,
        S620_Kiwa = 19,
        /// <summary>
        /// Count gets 20, one past the last layout, so it equals the number of layouts; None gets
        /// 21, outside that range.
        /// </summary>
        Count,
        None,
    }
}
