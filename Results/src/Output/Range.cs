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
        BelowMinimumFlow = R90_100,     // the names of the ranges by the flow tested
        Minimum = R90_100,
        R95_105 = 2,
        FrequentFlow = R95_105,
        Transitional = R95_105,
        R100_110 = 3,
        OverloadFlow = R100_110,
        Nominal = R100_110
    }
}
