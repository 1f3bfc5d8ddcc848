/*
 * Declares enumerations for process kinds, alignment and guiding status, star catalogs,
 * pointing-model sides and commands, plus a marshalable structure of version fields.
 */
namespace EQAlign{
public enum ProccessEnum{
 None,
 Calibrate,
 Align,
 Autoguide,
 PEMeassure,
 PModelBuild

}

public enum StatusEnum{
 None,
 AngleNotMeasured,
 MeasuringAngle,
 AngleMeasured,
 AltMissAlignNotMeasured,
 MeasuringAltMissAlign,
 AltMissAlignMeasured,
 AltGuiding2StartPoint,
 AzmtMissAlignNotMeasured,
 MeasuringAzmtMissAlign,
 AzmtMissAlignMeasured,
 AzmtGuiding2StartPoint,
 MeasuringKing,
 KingMeasured,
 KingGuiding2StartPoint,
 Aligned,
 Guiding,
 Guide2Center,
 NoGuiding,
 MeasuringPE,
 Calibrate,
 ProcessingAstrometry,
 /// <summary>
 /// BetaTesting is pinned at 99, while the other values run implicitly from 0 to 21.
 /// </summary>
 BetaTesting = 99
}

public enum catType{
 UCAC2,
 UCAC3,
 WebGSCII,
 Web2MASS,
 WebUSNOB1,
 WebUSNOA2,
 WebUCAC2
}

public enum ePointingModelSide{
 EastPear,
 WestPear
}

public enum renlalioCommand{
 Goto,
 Halt,
 Sync,
 GetScopeCoord,
 SetGuideRate,
 ResetRMS,
 InitAutoguide,
 InitAutoguideCalibration
}


public struct OSVersionInfo2{
     public int OSVersionInfoSize; 
	public int dwMajorVersion; 
	public int dwMinorVersion; 
	public int dwBuildNumber; 
	public int dwPlatformId; 

	/// <summary>
	/// The string is marshaled inline as a fixed 128-character buffer, so this size shapes the
	/// native layout.
	/// </summary>
	[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=128)] 
    public string versionString; 
}
}
