// Stand-in for the Trace OCX, the native Windows ActiveX control that this machine lacks, registered under
// its CLSID for the stand-in AxHost. It draws nothing (a renderer is not rebuilt): it keeps what it is given
// and computes what the getters return; what only shows on screen or paper is kept and nothing more.
// AskForProperties and AskForHelp stand for the user's asking for properties and for help on the control.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;

namespace tracelib
{
	[Guid("7de9480b-9273-4135-aaf9-ebe9195ed847")]
	public class TraceOcx : _DTrace
	{
		private class Marker
		{
			public double input;
			public bool discrete;
			public string title = "";
			public bool userMayDelete;
		}

		private class Limit
		{
			public bool max;
			public double lowInput, lowOutput, highInput, highOutput;
		}

		private class Ripple
		{
			public double lowInput, highInput, tolerance;
		}

		private class LimitMarker
		{
			public bool showAnnotation, showTitle;
		}

		private class Curve
		{
			public double[] inputs, outputs;
			public int nextPoint;
			public List<Marker> markers = new List<Marker>();
			public List<Limit> limits = new List<Limit>();
			public List<Ripple> ripples = new List<Ripple>();
			public List<LimitMarker> limitMarkers = new List<LimitMarker>();
			public Color color;
			public string heading;
			public bool dotted, active;
		}

		internal List<_DTraceEvents> sinks = new List<_DTraceEvents>();
		private List<Curve> traces = new List<Curve>();
		private double lowInput, lowOutput, highInput, highOutput;
		private short zoomMode, limitMode, displayFormat, secureMode;
		private bool graticuleMode, limitMarkerMode, polar, markerAnnotation, propertiesEvent;
		private string inputLabel, outputLabel, displayType, initString;
		private Dictionary<string, double> inputAbbrevs = new Dictionary<string, double>();
		private Dictionary<string, double> outputAbbrevs = new Dictionary<string, double>();

		public int PrintedPages { get; private set; }

		private static short Add<T>(List<T> list, T item)
		{
			list.Add(item);
			return (short)(list.Count - 1);
		}

		private static unsafe double[] Read(ref double first, int n)
		{
			double[] values = new double[n];
			fixed (double* p = &first)
				Marshal.Copy((IntPtr)p, values, 0, n);
			return values;
		}

		// Finds the item after (iTrace, iItem), walking every trace's items in index order.
		private bool FindNext<T>(Func<Curve, List<T>> items, ref short iTrace, ref short iItem)
		{
			for (int t = iTrace, i = iItem + 1; t < traces.Count; t++, i = 0)
				for (; traces[t] != null && i < items(traces[t]).Count; i++)
					if (items(traces[t])[i] != null)
					{
						iTrace = (short)t;
						iItem = (short)i;
						return true;
					}
			return false;
		}

		private short AddTrace(double[] inputs)
		{
			return Add(traces, new Curve { inputs = inputs, outputs = new double[inputs.Length] });
		}

		public short AddTrace(int iNumberOfPoints, double dLowInput, double dHighInput)
		{
			short iTrace = AddTrace(new double[iNumberOfPoints]);
			SetSpan(iTrace, dLowInput, dHighInput);
			return iTrace;
		}

		public short AddTraceList(int iNumberOfPoints, ref double pdFreqList, bool bEqualXAxisSpacing)
		{
			return AddTrace(Read(ref pdFreqList, iNumberOfPoints));
		}

		public short AddTraceListVariant(object freqarray, bool bEqualXAxisSpacing)
		{
			return AddTrace(((double[])freqarray).ToArray());
		}

		public void SetSpan(short iTrace, double dLow, double dHigh)
		{
			double[] inputs = traces[iTrace].inputs;
			for (int i = 0; i < inputs.Length; i++)
				inputs[i] = inputs.Length == 1 ? dLow : dLow + (dHigh - dLow) * i / (inputs.Length - 1);
		}

		public void SetTraceOutputArray(short iTrace, ref double dOutputValues)
		{
			traces[iTrace].outputs = Read(ref dOutputValues, traces[iTrace].outputs.Length);
		}

		public void SetTraceOutputVariant(short iTrace, object output)
		{
			Array.Copy((double[])output, traces[iTrace].outputs, traces[iTrace].outputs.Length);
		}

		public void SetTraceOutputPoint(short iTrace, double dOutput)
		{
			Curve trace = traces[iTrace];
			trace.outputs[trace.nextPoint] = dOutput;
			trace.nextPoint = (trace.nextPoint + 1) % trace.outputs.Length;
		}

		public void SetTraceColor(short iTrace, short iRed, short iGreen, short iBlue)
		{
			traces[iTrace].color = Color.FromArgb(iRed, iGreen, iBlue);
		}

		public void SetTraceHeading(short iTrace, ref string strHeading)
		{
			traces[iTrace].heading = strHeading;
		}

		public void SetTraceDotted(short iTrace, bool bIsDotted)
		{
			traces[iTrace].dotted = bIsDotted;
		}

		public void SetTraceActive(short iTrace, bool bIsActive)
		{
			traces[iTrace].active = bIsActive;
		}

		public void RemoveTrace(short iTrace)
		{
			traces[iTrace] = null;
		}

		public int GetClosestPoint(short iTrace, double dInput)
		{
			double[] inputs = traces[iTrace].inputs;
			int closest = 0;
			for (int i = 1; i < inputs.Length; i++)
				if (Math.Abs(inputs[i] - dInput) < Math.Abs(inputs[closest] - dInput))
					closest = i;
			return closest;
		}

		// The trace's output at an input, interpolated between the two neighbouring points.
		private static double OutputAt(Curve trace, double dInput)
		{
			double[] x = trace.inputs, y = trace.outputs;
			if (x.Length == 1)
				return y[0];
			int i = 0;
			while (i < x.Length - 2 && x[i + 1] < dInput)
				i++;
			return y[i] + (y[i + 1] - y[i]) * (dInput - x[i]) / (x[i + 1] - x[i]);
		}

		public short AddMarker(short iTrace, double dValue, short bDiscrete)
		{
			short iMarker = Add(traces[iTrace].markers, new Marker { discrete = bDiscrete != 0 });
			SetMarker(iTrace, iMarker, dValue);
			return iMarker;
		}

		public void SetMarker(short iTrace, short iMarker, double dValue)
		{
			Marker marker = traces[iTrace].markers[iMarker];
			marker.input = marker.discrete ? traces[iTrace].inputs[GetClosestPoint(iTrace, dValue)] : dValue;
		}

		public void GetMarker(short iTrace, short iMarker, ref double dInput, ref double dOutput)
		{
			dInput = traces[iTrace].markers[iMarker].input;
			dOutput = OutputAt(traces[iTrace], dInput);
		}

		public void RemoveMarker(short iTrace, short iMarker)
		{
			traces[iTrace].markers[iMarker] = null;
		}

		public void SetMarkerTitle(short iTrace, short iMarker, ref string strTitle)
		{
			traces[iTrace].markers[iMarker].title = strTitle;
		}

		public string GetMarkerTitle(short iTrace, short iMarker)
		{
			return traces[iTrace].markers[iMarker].title;
		}

		public void SetMarkerUserMayDelete(short iTrace, short iMarker, bool bUserMayDelete)
		{
			traces[iTrace].markers[iMarker].userMayDelete = bUserMayDelete;
		}

		public bool GetMarkerUserMayDelete(short iTrace, short iMarker)
		{
			return traces[iTrace].markers[iMarker].userMayDelete;
		}

		public bool GetFirstMarker(ref short iTrace, ref short iMarker, ref double dInput, ref double dOutput)
		{
			iTrace = 0;
			iMarker = -1;
			return GetNextMarker(ref iTrace, ref iMarker, ref dInput, ref dOutput);
		}

		public bool GetNextMarker(ref short iTrace, ref short iMarker, ref double dInput, ref double dOutput)
		{
			if (!FindNext(c => c.markers, ref iTrace, ref iMarker))
				return false;
			GetMarker(iTrace, iMarker, ref dInput, ref dOutput);
			return true;
		}

		public void ShowMarkerAnnotation(bool bShow)
		{
			markerAnnotation = bShow;
		}

		public short AddLineLimit(short iTrace, short bMax, double dLowInput, double dLowOutput, double dHighInput, double dHighOutput)
		{
			return Add(traces[iTrace].limits, new Limit { max = bMax != 0, lowInput = dLowInput, lowOutput = dLowOutput, highInput = dHighInput, highOutput = dHighOutput });
		}

		public unsafe void AddLineLimits(short iTrace, int num, ref short bMax, ref double dLowInput, ref double dHighInput, ref double dLowOutput, ref double dHighOutput)
		{
			fixed (short* max = &bMax)
			fixed (double* lowIn = &dLowInput, highIn = &dHighInput, lowOut = &dLowOutput, highOut = &dHighOutput)
				for (int i = 0; i < num; i++)
					AddLineLimit(iTrace, max[i], lowIn[i], lowOut[i], highIn[i], highOut[i]);
		}

		public void RemoveLimit(short iTrace, short iLimit)
		{
			traces[iTrace].limits[iLimit] = null;
		}

		public bool GetFirstLimit(ref short iTrace, ref short iLimit, ref bool bMax, ref double dLowInput, ref double dLowOutput, ref double dHighInput, ref double dHighOutput)
		{
			iTrace = 0;
			iLimit = -1;
			return GetNextLimit(ref iTrace, ref iLimit, ref bMax, ref dLowInput, ref dLowOutput, ref dHighInput, ref dHighOutput);
		}

		public bool GetNextLimit(ref short iTrace, ref short iLimit, ref bool bMax, ref double dLowInput, ref double dLowOutput, ref double dHighInput, ref double dHighOutput)
		{
			if (!FindNext(c => c.limits, ref iTrace, ref iLimit))
				return false;
			Limit limit = traces[iTrace].limits[iLimit];
			bMax = limit.max;
			dLowInput = limit.lowInput;
			dLowOutput = limit.lowOutput;
			dHighInput = limit.highInput;
			dHighOutput = limit.highOutput;
			return true;
		}

		public void SetLimitMode(short eLimitMode)
		{
			limitMode = eLimitMode;
		}

		public short GetLimitMode()
		{
			return limitMode;
		}

		public void SetLimitMarkerMode(bool bLimitMarkerOn)
		{
			limitMarkerMode = bLimitMarkerOn;
		}

		public bool GetLimitMarkerMode()
		{
			return limitMarkerMode;
		}

		public void RestoreLimitMarker(short iTrace, short iMarker, bool bShowAnnotation, bool bShowTitle)
		{
			List<LimitMarker> records = traces[iTrace].limitMarkers;
			while (records.Count <= iMarker)
				records.Add(null);
			records[iMarker] = new LimitMarker { showAnnotation = bShowAnnotation, showTitle = bShowTitle };
		}

		public bool GetFirstLimitMarker(ref short iTrace, ref short iMarker, ref bool bShowAnnotation, ref bool bShowTitle)
		{
			iTrace = 0;
			iMarker = -1;
			return GetNextLimitMarker(ref iTrace, ref iMarker, ref bShowAnnotation, ref bShowTitle);
		}

		public bool GetNextLimitMarker(ref short iTrace, ref short iMarker, ref bool bShowAnnotation, ref bool bShowTitle)
		{
			if (!FindNext(c => c.limitMarkers, ref iTrace, ref iMarker))
				return false;
			LimitMarker record = traces[iTrace].limitMarkers[iMarker];
			bShowAnnotation = record.showAnnotation;
			bShowTitle = record.showTitle;
			return true;
		}

		public short AddRippleLimit(short iTrace, double dLowInput, double dHighInput, double dRippleTolerance)
		{
			return Add(traces[iTrace].ripples, new Ripple { lowInput = dLowInput, highInput = dHighInput, tolerance = dRippleTolerance });
		}

		public void RemoveRippleLimit(short iTrace, short iRipple)
		{
			traces[iTrace].ripples[iRipple] = null;
		}

		public bool GetFirstRipple(ref short iTrace, ref short iRipple, ref double dLowInput, ref double dHighInput, ref double dRipple)
		{
			iTrace = 0;
			iRipple = -1;
			return GetNextRipple(ref iTrace, ref iRipple, ref dLowInput, ref dHighInput, ref dRipple);
		}

		public bool GetNextRipple(ref short iTrace, ref short iRipple, ref double dLowInput, ref double dHighInput, ref double dRipple)
		{
			if (!FindNext(c => c.ripples, ref iTrace, ref iRipple))
				return false;
			Curve trace = traces[iTrace];
			Ripple ripple = trace.ripples[iRipple];
			dLowInput = ripple.lowInput;
			dHighInput = ripple.highInput;
			IEnumerable<double> inRange = trace.outputs.Where((o, i) => trace.inputs[i] >= ripple.lowInput && trace.inputs[i] <= ripple.highInput).DefaultIfEmpty();
			dRipple = inRange.Max() - inRange.Min();
			return true;
		}

		public void SetDisplayInputRange(double dLowInput, double dHighInput)
		{
			lowInput = dLowInput;
			highInput = dHighInput;
		}

		public void SetDisplayOutputRange(double dLowOutput, double dHighOutput)
		{
			lowOutput = dLowOutput;
			highOutput = dHighOutput;
		}

		public void GetDimensions(ref double dLowInput, ref double dLowOutput, ref double dHighInput, ref double dHighOutput)
		{
			dLowInput = lowInput;
			dLowOutput = lowOutput;
			dHighInput = highInput;
			dHighOutput = highOutput;
		}

		public void AutoScale()
		{
			double[] inputs = traces.Where(c => c != null).SelectMany(c => c.inputs).ToArray();
			double[] outputs = traces.Where(c => c != null).SelectMany(c => c.outputs).ToArray();
			if (inputs.Length == 0)
				return;
			SetDisplayInputRange(inputs.Min(), inputs.Max());
			SetDisplayOutputRange(outputs.Min(), outputs.Max());
		}

		public void SetZoomMode(short iZoomMode)
		{
			zoomMode = iZoomMode;
		}

		public short GetZoomMode()
		{
			return zoomMode;
		}

		public void SetGraticuleMode(bool bGraticuleOn)
		{
			graticuleMode = bGraticuleOn;
		}

		public bool GetGraticuleMode()
		{
			return graticuleMode;
		}

		public void SetPolar(bool bPolar)
		{
			polar = bPolar;
		}

		// With iPolar non-zero, gives (dReal, dImag) back as magnitude and angle in degrees.
		public void PlaceData(short iPolar, ref double dReal, ref double dImag)
		{
			if (iPolar == 0)
				return;
			double magnitude = Math.Sqrt(dReal * dReal + dImag * dImag);
			dImag = Math.Atan2(dImag, dReal) * 180 / Math.PI;
			dReal = magnitude;
		}

		public void SetDisplayType(string szType)
		{
			displayType = szType;
		}

		public void SetDisplayFormat(short eFormat)
		{
			displayFormat = eFormat;
		}

		public void SetInputLabel(ref string strLabel)
		{
			inputLabel = strLabel;
		}

		public void SetOutputLabel(ref string strLabel)
		{
			outputLabel = strLabel;
		}

		public void AddInputAbbrev(ref string strAbbrev, double dValue)
		{
			inputAbbrevs[strAbbrev] = dValue;
		}

		public void AddOutputAbbrev(ref string strAbbrev, double dValue)
		{
			outputAbbrevs[strAbbrev] = dValue;
		}

		public void SetSecureMode(short secureMode)
		{
			this.secureMode = secureMode;
		}

		public void Init(ref string strIn)
		{
			initString = strIn;
		}

		public void Reset()
		{
			traces.Clear();
		}

		public void Refresh()
		{
		}

		public void GetTime()
		{
		}

		public void Print()
		{
			PrintedPages++;
		}

		public void SetPropertiesEvent(short bEventOn)
		{
			propertiesEvent = bEventOn != 0;
		}

		public void AskForProperties()
		{
			if (propertiesEvent)
				foreach (_DTraceEvents sink in sinks.ToArray())
					sink.Properties();
		}

		public void AskForHelp(int nHelpID)
		{
			foreach (_DTraceEvents sink in sinks.ToArray())
				sink.ShowHelp(nHelpID);
		}
	}
}
