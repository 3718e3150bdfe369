using System;

namespace Results.Output
{	
    /// <summary>
    /// Undefined is 0, so an unset Range reads as Undefined.
    /// </summary>
    public enum Range
    {
    	Undefined = 0,
        R90_100 = 1,
        R95_105 = 2,
        R100_110 = 3
    }
}
