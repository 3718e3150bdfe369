using Common;
using System.Drawing;

namespace Events
{
    public class Utils
    {
        /// <summary>
        /// Returns a Color mapped to the given Severity
        /// </summary>
        /// <param name="severity">Severity in question.</param>
        /// <param name="foreColor">Indicates whether this is for a Colored background, or for foreground text color</param>
        /// <returns></returns>
        public static Color GetSeverityColor(Severity severity, bool foreColor = false)
        {
            // Each severity has a background colour and a text colour chosen to stay readable on
            // it, such as black text on orange.
            switch (severity)
            {
                case Severity.Info:
                    return foreColor ? Color.White : Color.SteelBlue;
                case Severity.Warning:
                    return foreColor ? Color.Black : Color.Orange;
                case Severity.Error:
                    return foreColor ? Color.White : Color.Red;
                case Severity.Debug:
                    return foreColor ? Color.White : Color.Purple;
                // Any other severity falls back to black text on a white background.
                default:
                    return foreColor ? Color.Black : Color.White;
            }
        }
    }
}
