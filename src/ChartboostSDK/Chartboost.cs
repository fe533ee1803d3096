/*
 * Declares three enums for ChartboostSDK: level types, status bar behaviours and click errors;
 * only the first two set explicit integer values.
 */
using UnityEngine;

namespace ChartboostSDK
{
	public enum CBLevelType {
		HIGHEST_LEVEL_REACHED = 1,
		CURRENT_AREA          = 2,
		CHARACTER_LEVEL       = 3,
		OTHER_SEQUENTIAL      = 4,
		OTHER_NONSEQUENTIAL   = 5
	};
	
	public enum CBStatusBarBehavior {
		Ignore = 0,
		RespectButtons = 1,
		Respect = 2,
	};
        public enum CBClickError
        {
            UriInvalid,
            UriUnrecognized,
            AgeGateFailure,
            Internal,
        };
}
