using System;

namespace GameAnalyticsSDK
{
	//! Enum for the various error severities
	public enum GAErrorSeverity
	{
		/// <summary>
		/// Values start at 1, so 0 matches no severity.
		/// </summary>
		Debug = 1,
		Info = 2,
		Warning = 3,
		Error = 4,
		Critical = 5
	};
	
	//! Enum for the various genders
	public enum GAGender
	{
		Male = 1,
		Female = 2
	};
}
