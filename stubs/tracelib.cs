// Stand-in for the interop of the Trace OCX's type library (tracelib), which comes with the
// native OCX and is not on this machine: the two interfaces that AxTrace calls and implements,
// with exactly the members and signatures that src/axtracelib_ocx.cs uses.

namespace tracelib
{
	public interface _DTrace
	{
		void RemoveRippleLimit(short iTrace, short iRipple);
		bool GetFirstRipple(ref short iTrace, ref short iRipple, ref double dLowInput, ref double dHighInput, ref double dRipple);
		bool GetNextRipple(ref short iTrace, ref short iRipple, ref double dLowInput, ref double dHighInput, ref double dRipple);
		short AddMarker(short iTrace, double dValue, short bDiscrete);
		short AddLineLimit(short iTrace, short bMax, double dLowInput, double dLowOutput, double dHighInput, double dHighOutput);
		int GetClosestPoint(short iTrace, double dInput);
		void SetMarkerTitle(short iTrace, short iMarker, ref string strTitle);
		void SetPropertiesEvent(short bEventOn);
		void Print();
		string GetMarkerTitle(short iTrace, short iMarker);
		void SetSpan(short iTrace, double dLow, double dHigh);
		void SetMarker(short iTrace, short iMarker, double dValue);
		void GetDimensions(ref double dLowInput, ref double dLowOutput, ref double dHighInput, ref double dHighOutput);
		short GetZoomMode();
		void SetZoomMode(short iZoomMode);
		bool GetMarkerUserMayDelete(short iTrace, short iMarker);
		bool GetGraticuleMode();
		bool GetLimitMarkerMode();
		void SetGraticuleMode(bool bGraticuleOn);
		void SetLimitMarkerMode(bool bLimitMarkerOn);
		bool GetFirstLimitMarker(ref short iTrace, ref short iMarker, ref bool bShowAnnotation, ref bool bShowTitle);
		bool GetNextLimitMarker(ref short iTrace, ref short iMarker, ref bool bShowAnnotation, ref bool bShowTitle);
		void RestoreLimitMarker(short iTrace, short iMarker, bool bShowAnnotation, bool bShowTitle);
		void SetPolar(bool bPolar);
		void PlaceData(short iPolar, ref double dReal, ref double dImag);
		short AddTraceList(int iNumberOfPoints, ref double pdFreqList, bool bEqualXAxisSpacing);
		void SetSecureMode(short secureMode);
		void AddLineLimits(short iTrace, int num, ref short bMax, ref double dLowInput, ref double dHighInput, ref double dLowOutput, ref double dHighOutput);
		short AddTraceListVariant(object freqarray, bool bEqualXAxisSpacing);
		void SetTraceOutputVariant(short iTrace, object output);
		void SetDisplayType(string szType);
		void Refresh();
		void RemoveTrace(short iTrace);
		void SetTraceOutputArray(short iTrace, ref double dOutputValues);
		void SetTraceHeading(short iTrace, ref string strHeading);
		void SetTraceColor(short iTrace, short iRed, short iGreen, short iBlue);
		void RemoveMarker(short iTrace, short iMarker);
		void RemoveLimit(short iTrace, short iLimit);
		void SetDisplayOutputRange(double dLowOutput, double dHighOutput);
		void SetDisplayInputRange(double dLowInput, double dHighInput);
		void ShowMarkerAnnotation(bool bShow);
		short AddTrace(int iNumberOfPoints, double dLowInput, double dHighInput);
		void GetMarker(short iTrace, short iMarker, ref double dInput, ref double dOutput);
		void Reset();
		void AutoScale();
		void SetTraceOutputPoint(short iTrace, double dOutput);
		void SetTraceDotted(short iTrace, bool bIsDotted);
		void SetTraceActive(short iTrace, bool bIsActive);
		void SetOutputLabel(ref string strLabel);
		void AddOutputAbbrev(ref string strAbbrev, double dValue);
		void SetInputLabel(ref string strLabel);
		void AddInputAbbrev(ref string strAbbrev, double dValue);
		void GetTime();
		bool GetFirstLimit(ref short iTrace, ref short iLimit, ref bool bMax, ref double dLowInput, ref double dLowOutput, ref double dHighInput, ref double dHighOutput);
		bool GetNextLimit(ref short iTrace, ref short iLimit, ref bool bMax, ref double dLowInput, ref double dLowOutput, ref double dHighInput, ref double dHighOutput);
		void SetMarkerUserMayDelete(short iTrace, short iMarker, bool bUserMayDelete);
		bool GetFirstMarker(ref short iTrace, ref short iMarker, ref double dInput, ref double dOutput);
		bool GetNextMarker(ref short iTrace, ref short iMarker, ref double dInput, ref double dOutput);
		void SetLimitMode(short eLimitMode);
		short GetLimitMode();
		void Init(ref string strIn);
		void SetDisplayFormat(short eFormat);
		short AddRippleLimit(short iTrace, double dLowInput, double dHighInput, double dRippleTolerance);
	}

	public interface _DTraceEvents
	{
		void Properties();
		void ShowHelp(int nHelpID);
	}
}
