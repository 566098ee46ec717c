/*
 * Wraps a COM trace control for Windows Forms so that .NET code can call its methods and receive
 * its events. AttachInterfaces casts the hosted object to tracelib._DTrace and keeps it in ocx.
 * Each public wrapper checks that field, then either throws or forwards its arguments unchanged.
 * CreateSink registers an AxTraceEventMulticaster with the control through a connection point, and
 * DetachSink disconnects it. Incoming Properties and ShowHelp callbacks go from the multicaster to
 * this control's Raise methods, which invoke whatever handlers are subscribed, with the AxTrace
 * instance as the sender.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Axtracelib
{
	/// <summary>
	/// The GUID in this attribute matches the string passed to the base constructor, so both the
	/// designer metadata and AxHost's instantiation point at the same COM class.
	/// </summary>
	[System.Windows.Forms.AxHost.ClsidAttribute("{7de9480b-9273-4135-aaf9-ebe9195ed847}")]
	[DesignTimeVisible(true), DefaultEvent("Properties")]
	public class AxTrace : System.Windows.Forms.AxHost
	{
		/// <summary>
		/// This stays null until AttachInterfaces succeeds, and every wrapper method tests it
		/// before touching the control, so a null here means each call throws instead of reaching
		/// COM.
		/// </summary>
		private tracelib._DTrace ocx = null;

		/// <summary>
		/// AxHost uses this string to create the control, so it must stay identical to the
		/// ClsidAttribute value above.
		/// </summary>
		public AxTrace() : 
			base("7de9480b-9273-4135-aaf9-ebe9195ed847")
		{
		}

		/// <summary>
		/// This object is the event sink handed to the control. It holds a back reference to this
		/// AxTrace so callbacks can reach the Raise methods.
		/// </summary>
		private AxTraceEventMulticaster eventMulticaster = null;
		/// <summary>
		/// This is assigned only when CreateSink gets through both steps, and it is the handle
		/// DetachSink later uses to break the connection.
		/// </summary>
		private AxHost.ConnectionPointCookie cookie;

		/// <summary>
		/// The control's own object in ocx is the event source here, so this depends on
		/// AttachInterfaces having set ocx first. Any exception, such as the control not exposing
		/// _DTraceEvents, is swallowed, and the control's events then do not reach
		/// eventMulticaster.
		/// </summary>
		protected override void CreateSink()
		{
			try 
			{
				eventMulticaster = new AxTraceEventMulticaster(this);
				cookie = new AxHost.ConnectionPointCookie(this.ocx, eventMulticaster, typeof(tracelib._DTraceEvents));
			}
			catch 
			{
			}
		}

		/// <summary>
		/// If CreateSink failed before cookie was assigned, cookie is null here. The resulting
		/// exception is swallowed by the empty catch, just like any failure inside Disconnect.
		/// </summary>
		protected override void DetachSink()
		{
			try
			{
				cookie.Disconnect(); 
			}
			catch
			{
			}
		}

		/// <summary>
		/// If GetOcx throws or the cast to _DTrace fails, the catch leaves ocx null. Every later
		/// wrapper call then raises InvalidActiveXStateException rather than an interop error.
		/// </summary>
		protected override void AttachInterfaces()
		{
			try
			{
				this.ocx = (tracelib._DTrace)this.GetOcx();
			}
			catch 
			{
			}

		}

		/// <summary>
		/// This backing delegate lets the Properties event use custom accessors with locking.
		/// RaiseOnProperties reads it to decide whether anyone is listening.
		/// </summary>
		private EventHandler propertiesHandler;

		public event EventHandler Properties
		{
			// On an instance member, Synchronized makes the runtime lock on this object, so
			// concurrent subscribe and unsubscribe calls on the same control run one at a time.
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			add { propertiesHandler += value; }
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove { propertiesHandler -= value; }
		}

		private _DTraceEvents_ShowHelpEventHandler showHelpHandler;

		public event _DTraceEvents_ShowHelpEventHandler ShowHelp
		{
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			add { showHelpHandler += value; }
			[MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove { showHelpHandler -= value; }
		}

		/// <summary>
		/// The multicaster calls this when the control fires Properties. With no subscribers the
		/// callback is dropped silently instead of throwing.
		/// </summary>
		internal void RaiseOnProperties(object sender, EventArgs e)
		{
			if (propertiesHandler != null) 
				propertiesHandler(sender, e);
		}

		/// <summary>
		/// This works like RaiseOnProperties, but it passes the ShowHelp payload through, so
		/// subscribers receive the nHelpID the control supplied.
		/// </summary>
		internal void RaiseOnShowHelp(object sender, _DTraceEvents_ShowHelpEvent e)
		{
			if (showHelpHandler != null) 
				showHelpHandler(sender, e);
		}

		/// <summary>
		/// Every wrapper from here on follows one pattern: throw
		/// AxHost.InvalidActiveXStateException naming the method with MethodInvoke if ocx is null,
		/// otherwise forward the arguments unchanged. The methods are virtual, so a subclass can
		/// intercept any single call.
		/// </summary>
		public virtual void RemoveRippleLimit(short iTrace, short iRipple)
		{
			// For example, if the cast in AttachInterfaces failed, RemoveRippleLimit(1, 2) throws
			// here with the name "RemoveRippleLimit" and never reaches COM.
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("RemoveRippleLimit", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.RemoveRippleLimit(iTrace, iRipple);
			}
		}

		/// <summary>
		/// All five arguments are ref, so whatever the control writes into them is visible to the
		/// caller after the call, alongside the bool result.
		/// </summary>
		public virtual bool GetFirstRipple(ref short iTrace, ref short iRipple, ref double dLowInput, ref double dHighInput, ref double dRipple)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("GetFirstRipple", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				return ocx.GetFirstRipple(ref iTrace, ref iRipple, ref dLowInput, ref dHighInput, ref dRipple);
			}
		}

		/// <summary>
		/// This takes the same five ref arguments as GetFirstRipple, in the same order, so a caller
		/// can reuse one set of variables for both calls.
		/// </summary>
		public virtual bool GetNextRipple(ref short iTrace, ref short iRipple, ref double dLowInput, ref double dHighInput, ref double dRipple)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("GetNextRipple", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				return ocx.GetNextRipple(ref iTrace, ref iRipple, ref dLowInput, ref dHighInput, ref dRipple);
			}
		}

		/// <summary>
		/// The short returned by the control comes back unchanged. bDiscrete is a short, not a
		/// bool, so the caller chooses the numeric value sent.
		/// </summary>
		public virtual short AddMarker(short iTrace, double dValue, short bDiscrete)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("AddMarker", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				return ocx.AddMarker(iTrace, dValue, bDiscrete);
			}
		}

		/// <summary>
		/// The argument order here is low input, low output, high input, high output, which differs
		/// from the order AddLineLimits uses.
		/// </summary>
		public virtual short AddLineLimit(short iTrace, short bMax, double dLowInput, double dLowOutput, double dHighInput, double dHighOutput)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("AddLineLimit", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				return ocx.AddLineLimit(iTrace, bMax, dLowInput, dLowOutput, dHighInput, dHighOutput);
			}
		}

		/// <summary>
		/// This is the only wrapper that returns an int, taken directly from the control with no
		/// conversion.
		/// </summary>
		public virtual int GetClosestPoint(short iTrace, double dInput)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("GetClosestPoint", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				return ocx.GetClosestPoint(iTrace, dInput);
			}
		}

		/// <summary>
		/// strTitle is passed by ref, so the caller's string variable holds whatever the interop
		/// call leaves in it afterwards.
		/// </summary>
		public virtual void SetMarkerTitle(short iTrace, short iMarker, ref string strTitle)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("SetMarkerTitle", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.SetMarkerTitle(iTrace, iMarker, ref strTitle);
			}
		}

		/// <summary>
		/// This flag is a short rather than a bool and is forwarded as given, with no mapping to
		/// true or false here.
		/// </summary>
		public virtual void SetPropertiesEvent(short bEventOn)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("SetPropertiesEvent", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.SetPropertiesEvent(bEventOn);
			}
		}

		public virtual void Print()
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("Print", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.Print();
			}
		}

		/// <summary>
		/// The returned string comes straight from the control. No null or empty handling is added
		/// here.
		/// </summary>
		public virtual string GetMarkerTitle(short iTrace, short iMarker)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("GetMarkerTitle", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				return ocx.GetMarkerTitle(iTrace, iMarker);
			}
		}

		public virtual void SetSpan(short iTrace, double dLow, double dHigh)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("SetSpan", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.SetSpan(iTrace, dLow, dHigh);
			}
		}

		public virtual void SetMarker(short iTrace, short iMarker, double dValue)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("SetMarker", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.SetMarker(iTrace, iMarker, dValue);
			}
		}

		/// <summary>
		/// This takes no inputs. All four doubles are ref and receive the control's values, in the
		/// order low input, low output, high input, high output.
		/// </summary>
		public virtual void GetDimensions(ref double dLowInput, ref double dLowOutput, ref double dHighInput, ref double dHighOutput)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("GetDimensions", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.GetDimensions(ref dLowInput, ref dLowOutput, ref dHighInput, ref dHighOutput);
			}
		}

		public virtual short GetZoomMode()
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("GetZoomMode", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				return ocx.GetZoomMode();
			}
		}

		public virtual void SetZoomMode(short iZoomMode)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("SetZoomMode", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.SetZoomMode(iZoomMode);
			}
		}

		public virtual bool GetMarkerUserMayDelete(short iTrace, short iMarker)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("GetMarkerUserMayDelete", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				return ocx.GetMarkerUserMayDelete(iTrace, iMarker);
			}
		}

		public virtual bool GetGraticuleMode()
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("GetGraticuleMode", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				return ocx.GetGraticuleMode();
			}
		}

		public virtual bool GetLimitMarkerMode()
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("GetLimitMarkerMode", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				return ocx.GetLimitMarkerMode();
			}
		}

		public virtual void SetGraticuleMode(bool bGraticuleOn)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("SetGraticuleMode", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.SetGraticuleMode(bGraticuleOn);
			}
		}

		public virtual void SetLimitMarkerMode(bool bLimitMarkerOn)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("SetLimitMarkerMode", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.SetLimitMarkerMode(bLimitMarkerOn);
			}
		}

		/// <summary>
		/// This fills the four ref arguments and returns a bool. Its argument list matches
		/// RestoreLimitMarker, so values read here can be passed back there.
		/// </summary>
		public virtual bool GetFirstLimitMarker(ref short iTrace, ref short iMarker, ref bool bShowAnnotation, ref bool bShowTitle)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("GetFirstLimitMarker", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				return ocx.GetFirstLimitMarker(ref iTrace, ref iMarker, ref bShowAnnotation, ref bShowTitle);
			}
		}

		public virtual bool GetNextLimitMarker(ref short iTrace, ref short iMarker, ref bool bShowAnnotation, ref bool bShowTitle)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("GetNextLimitMarker", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				return ocx.GetNextLimitMarker(ref iTrace, ref iMarker, ref bShowAnnotation, ref bShowTitle);
			}
		}

		/// <summary>
		/// This takes by value the same four items that GetFirstLimitMarker and GetNextLimitMarker
		/// return by ref, in the same order.
		/// </summary>
		public virtual void RestoreLimitMarker(short iTrace, short iMarker, bool bShowAnnotation, bool bShowTitle)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("RestoreLimitMarker", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.RestoreLimitMarker(iTrace, iMarker, bShowAnnotation, bShowTitle);
			}
		}

		public virtual void SetPolar(bool bPolar)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("SetPolar", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.SetPolar(bPolar);
			}
		}

		/// <summary>
		/// Both doubles are ref, so the control can read the caller's values and write new ones
		/// back into the same variables.
		/// </summary>
		public virtual void PlaceData(short iPolar, ref double dReal, ref double dImag)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("PlaceData", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.PlaceData(iPolar, ref dReal, ref dImag);
			}
		}

		/// <summary>
		/// Only a reference to a single double crosses into the control, and the point count
		/// travels separately in iNumberOfPoints. Nothing here checks that the caller's storage
		/// holds that many values.
		/// </summary>
		public virtual short AddTraceList(int iNumberOfPoints, ref double pdFreqList, bool bEqualXAxisSpacing)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("AddTraceList", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				return ocx.AddTraceList(iNumberOfPoints, ref pdFreqList, bEqualXAxisSpacing);
			}
		}

		public virtual void SetSecureMode(short secureMode)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("SetSecureMode", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.SetSecureMode(secureMode);
			}
		}

		/// <summary>
		/// The count arrives in num, and each per-limit value arrives as a single ref element. Note
		/// the order: low input, high input, low output, high output, which differs from
		/// AddLineLimit.
		/// </summary>
		public virtual void AddLineLimits(short iTrace, int num, ref short bMax, ref double dLowInput, ref double dHighInput, ref double dLowOutput, ref double dHighOutput)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("AddLineLimits", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.AddLineLimits(iTrace, num, ref bMax, ref dLowInput, ref dHighInput, ref dLowOutput, ref dHighOutput);
			}
		}

		/// <summary>
		/// freqarray is forwarded as a plain object with no type check, so any conversion is left
		/// to the interop layer and the control.
		/// </summary>
		public virtual short AddTraceListVariant(object freqarray, bool bEqualXAxisSpacing)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("AddTraceListVariant", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				return ocx.AddTraceListVariant(freqarray, bEqualXAxisSpacing);
			}
		}

		/// <summary>
		/// As with AddTraceListVariant, output is passed through untouched as object.
		/// </summary>
		public virtual void SetTraceOutputVariant(short iTrace, object output)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("SetTraceOutputVariant", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.SetTraceOutputVariant(iTrace, output);
			}
		}

		public virtual void SetDisplayType(string szType)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("SetDisplayType", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.SetDisplayType(szType);
			}
		}

		public virtual void Refresh()
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("Refresh", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.Refresh();
			}
		}

		public virtual void RemoveTrace(short iTrace)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("RemoveTrace", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.RemoveTrace(iTrace);
			}
		}

		/// <summary>
		/// Like AddTraceList, this passes a reference to one double, with no length information
		/// alongside it.
		/// </summary>
		public virtual void SetTraceOutputArray(short iTrace, ref double dOutputValues)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("SetTraceOutputArray", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.SetTraceOutputArray(iTrace, ref dOutputValues);
			}
		}

		public virtual void SetTraceHeading(short iTrace, ref string strHeading)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("SetTraceHeading", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.SetTraceHeading(iTrace, ref strHeading);
			}
		}

		/// <summary>
		/// No range check happens here. iRed, iGreen and iBlue reach the control exactly as given.
		/// </summary>
		public virtual void SetTraceColor(short iTrace, short iRed, short iGreen, short iBlue)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("SetTraceColor", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.SetTraceColor(iTrace, iRed, iGreen, iBlue);
			}
		}

		public virtual void RemoveMarker(short iTrace, short iMarker)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("RemoveMarker", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.RemoveMarker(iTrace, iMarker);
			}
		}

		public virtual void RemoveLimit(short iTrace, short iLimit)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("RemoveLimit", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.RemoveLimit(iTrace, iLimit);
			}
		}

		public virtual void SetDisplayOutputRange(double dLowOutput, double dHighOutput)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("SetDisplayOutputRange", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.SetDisplayOutputRange(dLowOutput, dHighOutput);
			}
		}

		public virtual void SetDisplayInputRange(double dLowInput, double dHighInput)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("SetDisplayInputRange", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.SetDisplayInputRange(dLowInput, dHighInput);
			}
		}

		public virtual void ShowMarkerAnnotation(bool bShow)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("ShowMarkerAnnotation", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.ShowMarkerAnnotation(bShow);
			}
		}

		/// <summary>
		/// The short returned by the control comes back unchanged. Its index-like type matches the
		/// iTrace parameter that the other trace methods accept.
		/// </summary>
		public virtual short AddTrace(int iNumberOfPoints, double dLowInput, double dHighInput)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("AddTrace", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				return ocx.AddTrace(iNumberOfPoints, dLowInput, dHighInput);
			}
		}

		public virtual void GetMarker(short iTrace, short iMarker, ref double dInput, ref double dOutput)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("GetMarker", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.GetMarker(iTrace, iMarker, ref dInput, ref dOutput);
			}
		}

		/// <summary>
		/// This forwards with no arguments and does not touch the handlers or the event connection
		/// held on the .NET side.
		/// </summary>
		public virtual void Reset()
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("Reset", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.Reset();
			}
		}

		public virtual void AutoScale()
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("AutoScale", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.AutoScale();
			}
		}

		public virtual void SetTraceOutputPoint(short iTrace, double dOutput)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("SetTraceOutputPoint", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.SetTraceOutputPoint(iTrace, dOutput);
			}
		}

		public virtual void SetTraceDotted(short iTrace, bool bIsDotted)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("SetTraceDotted", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.SetTraceDotted(iTrace, bIsDotted);
			}
		}

		public virtual void SetTraceActive(short iTrace, bool bIsActive)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("SetTraceActive", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.SetTraceActive(iTrace, bIsActive);
			}
		}

		/// <summary>
		/// strLabel is ref, matching SetInputLabel and the abbreviation methods, so the caller's
		/// variable may be updated by the call.
		/// </summary>
		public virtual void SetOutputLabel(ref string strLabel)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("SetOutputLabel", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.SetOutputLabel(ref strLabel);
			}
		}

		public virtual void AddOutputAbbrev(ref string strAbbrev, double dValue)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("AddOutputAbbrev", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.AddOutputAbbrev(ref strAbbrev, dValue);
			}
		}

		public virtual void SetInputLabel(ref string strLabel)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("SetInputLabel", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.SetInputLabel(ref strLabel);
			}
		}

		public virtual void AddInputAbbrev(ref string strAbbrev, double dValue)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("AddInputAbbrev", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.AddInputAbbrev(ref strAbbrev, dValue);
			}
		}

		/// <summary>
		/// This returns nothing to the caller, so any result the control produces is not surfaced
		/// through this wrapper.
		/// </summary>
		public virtual void GetTime()
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("GetTime", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.GetTime();
			}
		}

		/// <summary>
		/// The seven ref arguments follow the order of AddLineLimit's values: bMax, then low input,
		/// low output, high input, high output, but with bMax as a bool here.
		/// </summary>
		public virtual bool GetFirstLimit(ref short iTrace, ref short iLimit, ref bool bMax, ref double dLowInput, ref double dLowOutput, ref double dHighInput, ref double dHighOutput)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("GetFirstLimit", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				return ocx.GetFirstLimit(ref iTrace, ref iLimit, ref bMax, ref dLowInput, ref dLowOutput, ref dHighInput, ref dHighOutput);
			}
		}

		public virtual bool GetNextLimit(ref short iTrace, ref short iLimit, ref bool bMax, ref double dLowInput, ref double dLowOutput, ref double dHighInput, ref double dHighOutput)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("GetNextLimit", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				return ocx.GetNextLimit(ref iTrace, ref iLimit, ref bMax, ref dLowInput, ref dLowOutput, ref dHighInput, ref dHighOutput);
			}
		}

		public virtual void SetMarkerUserMayDelete(short iTrace, short iMarker, bool bUserMayDelete)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("SetMarkerUserMayDelete", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.SetMarkerUserMayDelete(iTrace, iMarker, bUserMayDelete);
			}
		}

		public virtual bool GetFirstMarker(ref short iTrace, ref short iMarker, ref double dInput, ref double dOutput)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("GetFirstMarker", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				return ocx.GetFirstMarker(ref iTrace, ref iMarker, ref dInput, ref dOutput);
			}
		}

		public virtual bool GetNextMarker(ref short iTrace, ref short iMarker, ref double dInput, ref double dOutput)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("GetNextMarker", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				return ocx.GetNextMarker(ref iTrace, ref iMarker, ref dInput, ref dOutput);
			}
		}

		public virtual void SetLimitMode(short eLimitMode)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("SetLimitMode", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.SetLimitMode(eLimitMode);
			}
		}

		public virtual short GetLimitMode()
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("GetLimitMode", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				return ocx.GetLimitMode();
			}
		}

		/// <summary>
		/// strIn is passed by ref like the other string wrappers, so the caller should not rely on
		/// the variable staying unchanged.
		/// </summary>
		public virtual void Init(ref string strIn)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("Init", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.Init(ref strIn);
			}
		}

		public virtual void SetDisplayFormat(short eFormat)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("SetDisplayFormat", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				ocx.SetDisplayFormat(eFormat);
			}
		}

		/// <summary>
		/// The short returned by the control comes back to the caller unchanged, as with AddMarker
		/// and AddLineLimit.
		/// </summary>
		public virtual short AddRippleLimit(short iTrace, double dLowInput, double dHighInput, double dRippleTolerance)
		{
			if (ocx == null) 
			{
				throw new AxHost.InvalidActiveXStateException("AddRippleLimit", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			else 
			{
				return ocx.AddRippleLimit(iTrace, dLowInput, dHighInput, dRippleTolerance);
			}
		}

	}



	/// <summary>
	/// This is the payload for the ShowHelp event. The multicaster creates a new instance for each
	/// callback, wrapping the integer the control sent.
	/// </summary>
	public class _DTraceEvents_ShowHelpEvent
	{
		/// <summary>
		/// This is a public, writable field. Nothing in this code reads it back after the handlers
		/// run.
		/// </summary>
		public int nHelpID;

		public _DTraceEvents_ShowHelpEvent(int nHelpID)
		{
			this.nHelpID = nHelpID;
		}
	}
	
	/// <summary>
	/// ClassInterfaceType.None stops a class interface from being generated, so COM sees this sink
	/// only through the _DTraceEvents interface it implements, which is the interface CreateSink
	/// connects.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class AxTraceEventMulticaster : tracelib._DTraceEvents 
	{		
		/// <summary>
		/// This is set once in the constructor and used for both the Raise calls and the sender
		/// argument.
		/// </summary>
		private AxTrace parent;

		public AxTraceEventMulticaster(AxTrace parent)
		{
			this.parent = parent;
		}

		/// <summary>
		/// A new EventArgs is created for each callback, and the sender is parent rather than this
		/// multicaster, so handlers see the AxTrace control.
		/// </summary>
		public virtual void Properties()
		{
			parent.RaiseOnProperties(parent, new EventArgs());
		}

		/// <summary>
		/// The control's nHelpID is copied into a fresh _DTraceEvents_ShowHelpEvent before
		/// RaiseOnShowHelp invokes the subscribers.
		/// </summary>
		public virtual void ShowHelp(int nHelpID)
		{
			parent.RaiseOnShowHelp(parent, new _DTraceEvents_ShowHelpEvent(nHelpID));
		}
	}

	/// <summary>
	/// This signature is used by the ShowHelp event and its backing field, and RaiseOnShowHelp
	/// invokes it with the AxTrace instance as the sender.
	/// </summary>
	public delegate void _DTraceEvents_ShowHelpEventHandler(object sender, _DTraceEvents_ShowHelpEvent e);
}
