/*
 * Drives an AxTrace hosted on a shown Form through its wrapper calls and checks each result
 * against what the OCX behind it computes, reached through GetOcx as a tracelib.TraceOcx. The
 * constructor has to add the control and show the form before calling GetOcx, because the OCX is
 * created and the event sink connected only once the window exists. Dispose tears the form down
 * again. AskForHelp, AskForProperties and PrintedPages on that OCX stand in for the user's actions
 * and for the printout. xUnit builds a fresh instance for each test, so trace, marker and limit
 * indexes start at 0 in every test.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace Axtracelib.Tests
{
	// Each test hosts an AxTrace on a shown Form, as a program does, and calls it as the form's code would.
	public class AxTraceTests : IDisposable
	{
		private Form form = new Form();
		private AxTrace trace = new AxTrace();
		private tracelib.TraceOcx ocx;

		public AxTraceTests()
		{
			trace.Dock = DockStyle.Fill;
			form.Controls.Add(trace);
			form.Show();
			ocx = (tracelib.TraceOcx)trace.GetOcx();
		}

		public void Dispose()
		{
			form.Dispose();
		}

		/// <summary>
		/// Builds a trace whose inputs run 0, 1, ... n−1 (a span of 0 to n−1 over n points) and
		/// fills its outputs from the arguments. Passing outputs[0] by ref hands over the whole
		/// array, because the OCX reads the trace's full point count from that first element. At
		/// least one output is needed, or outputs[0] throws.
		/// </summary>
		private short AddTrace(params double[] outputs)
		{
			short iTrace = trace.AddTrace(outputs.Length, 0, outputs.Length - 1);
			trace.SetTraceOutputArray(iTrace, ref outputs[0]);
			return iTrace;
		}

		/// <summary>
		/// Packs a marker's input and the output read at it into one array, so a single
		/// Assert.Equal can check both.
		/// </summary>
		private double[] Marker(short iTrace, short iMarker)
		{
			double dInput = 0, dOutput = 0;
			trace.GetMarker(iTrace, iMarker, ref dInput, ref dOutput);
			return new[] { dInput, dOutput };
		}

		[Fact]
		public void OcxAndSinkAreAttachedWithTheWindowAndTheSinkDetachedWhenItGoes()
		{
			// Help 7 arrives while the window exists. After form.Dispose the window is gone and
			// the sink is disconnected, so help 8 must leave helpId at 7.
			int helpId = 0;
			trace.ShowHelp += (sender, e) => helpId = e.nHelpID;
			Assert.Equal(0, trace.AddTrace(2, 0, 1));
			ocx.AskForHelp(7);
			Assert.Equal(7, helpId);
			form.Dispose();
			ocx.AskForHelp(8);
			Assert.Equal(7, helpId);
		}

		[Fact]
		public void TracesAreAddedFilledRespannedStyledAndRemoved()
		{
			double[] freqs = { 1, 2, 4 }, outputs = { 10, 20, 40 };
			short list = trace.AddTraceList(3, ref freqs[0], false);
			trace.SetTraceOutputArray(list, ref outputs[0]);
			// The inputs are 1, 2, 4. The value 3.5 is 0.5 from 4 and 1.5 from 2, so the closest
			// point is index 2. A free marker at 3 lies halfway between 2 and 4, so it reads
			// halfway between 20 and 40, which is 30.
			Assert.Equal(2, trace.GetClosestPoint(list, 3.5));
			Assert.Equal(new[] { 3.0, 30 }, Marker(list, trace.AddMarker(list, 3, 0)));

			short even = trace.AddTrace(5, 0, 4);
			// Six points go into five slots and wrap around, so the sixth value lands back on
			// index 0. A discrete marker at 0 therefore reads 6.
			for (int i = 1; i <= 6; i++)
				trace.SetTraceOutputPoint(even, i);
			Assert.Equal(new[] { 0.0, 6 }, Marker(even, trace.AddMarker(even, 0, 1)));
			// Respanning 0 to 8 over five points gives inputs 0, 2, 4, 6, 8, so 5.9 is closest to
			// 6, which is index 3.
			trace.SetSpan(even, 0, 8);
			Assert.Equal(3, trace.GetClosestPoint(even, 5.9));

			short variant = trace.AddTraceListVariant(new double[] { 0, 10 }, true);
			trace.SetTraceOutputVariant(variant, new double[] { 0, 100 });
			// The inputs are 0 and 10 and the outputs 0 and 100, so a free marker at 4 reads 40.
			Assert.Equal(new[] { 4.0, 40 }, Marker(variant, trace.AddMarker(variant, 4, 0)));

			string heading = "S21";
			trace.SetTraceColor(variant, 255, 0, 0);
			trace.SetTraceHeading(variant, ref heading);
			trace.SetTraceDotted(variant, true);
			trace.SetTraceActive(variant, false);
			trace.RemoveTrace(list);
			// Removing a trace leaves its index empty rather than shifting the others. The next
			// trace gets index 3, and "even" still answers as it did before.
			Assert.Equal(3, trace.AddTrace(2, 0, 1));
			Assert.Equal(3, trace.GetClosestPoint(even, 5.9));
		}

		[Fact]
		public void MarkersAreSetTitledWalkedAndRemoved()
		{
			// The inputs are 0, 1, 2 and the outputs 0, 10, 30.
			short t = AddTrace(0, 10, 30);
			short m0 = trace.AddMarker(t, 0.5, 0), m1 = trace.AddMarker(t, 1, 0);
			trace.SetMarker(t, m0, 1.5);
			string title = "peak";
			trace.SetMarkerTitle(t, m0, ref title);
			trace.SetMarkerUserMayDelete(t, m0, true);
			trace.ShowMarkerAnnotation(true);
			Assert.Equal("peak", trace.GetMarkerTitle(t, m0));
			Assert.True(trace.GetMarkerUserMayDelete(t, m0));

			short iTrace = -1, iMarker = -1;
			double dInput = 0, dOutput = 0;
			// Markers are walked in index order. First comes m0, moved to 1.5, which reads 20,
			// halfway between 10 and 30. Then m1 at 1 reads 10, and after that the walk ends.
			Assert.True(trace.GetFirstMarker(ref iTrace, ref iMarker, ref dInput, ref dOutput));
			Assert.Equal(new double[] { t, m0, 1.5, 20 }, new[] { iTrace, iMarker, dInput, dOutput });
			Assert.True(trace.GetNextMarker(ref iTrace, ref iMarker, ref dInput, ref dOutput));
			Assert.Equal(new double[] { t, m1, 1, 10 }, new[] { iTrace, iMarker, dInput, dOutput });
			Assert.False(trace.GetNextMarker(ref iTrace, ref iMarker, ref dInput, ref dOutput));

			trace.RemoveMarker(t, m0);
			// The walk skips a removed marker, so it now starts at m1.
			Assert.True(trace.GetFirstMarker(ref iTrace, ref iMarker, ref dInput, ref dOutput));
			Assert.Equal(m1, iMarker);
		}

		[Fact]
		public void DiscreteMarkerSnapsToTheClosestPointAndAFreeOneReadsTheInterpolatedOutput()
		{
			short t = AddTrace(0, 10, 30);
			// The discrete marker at 0.6 snaps to input 1, which is 0.4 away against 0.6 from 0.
			// The free marker at 1.25 reads 10 + 20 × 0.25 = 15. Moving the discrete marker to 1.7
			// snaps it to 2, where it reads 30.
			short discrete = trace.AddMarker(t, 0.6, 1), free = trace.AddMarker(t, 1.25, 0);
			Assert.Equal(new[] { 1.0, 10 }, Marker(t, discrete));
			Assert.Equal(new[] { 1.25, 15 }, Marker(t, free));
			trace.SetMarker(t, discrete, 1.7);
			Assert.Equal(new[] { 2.0, 30 }, Marker(t, discrete));
		}

		[Fact]
		public void LineLimitsAndLimitMarkersAreAddedWalkedAcrossTracesAndRemoved()
		{
			// The limit on the removed middle trace must not appear in the walk, which goes from
			// t0 straight to t2.
			short t0 = AddTrace(0, 0), gone = AddTrace(0, 0), t2 = AddTrace(0, 0);
			trace.AddLineLimit(t0, 1, 0, 5, 10, 6);
			trace.AddLineLimit(gone, 1, 0, 5, 10, 6);
			short[] bMax = { 0 };
			double[] lowIn = { 1 }, highIn = { 2 }, lowOut = { 3 }, highOut = { 4 };
			// AddLineLimits takes its values as low input, high input, low output, high output.
			// The walk returns them as low input, low output, high input, high output, hence 1, 3,
			// 2, 4 in the second check.
			trace.AddLineLimits(t2, 1, ref bMax[0], ref lowIn[0], ref highIn[0], ref lowOut[0], ref highOut[0]);
			trace.RemoveTrace(gone);

			short iTrace = -1, iLimit = -1;
			bool max = false;
			double a = 0, b = 0, c = 0, d = 0;
			Assert.True(trace.GetFirstLimit(ref iTrace, ref iLimit, ref max, ref a, ref b, ref c, ref d));
			Assert.Equal(new double[] { t0, 0, 1, 0, 5, 10, 6 }, new[] { iTrace, iLimit, max ? 1 : 0, a, b, c, d });
			Assert.True(trace.GetNextLimit(ref iTrace, ref iLimit, ref max, ref a, ref b, ref c, ref d));
			Assert.Equal(new double[] { t2, 0, 0, 1, 3, 2, 4 }, new[] { iTrace, iLimit, max ? 1 : 0, a, b, c, d });
			Assert.False(trace.GetNextLimit(ref iTrace, ref iLimit, ref max, ref a, ref b, ref c, ref d));
			trace.RemoveLimit(t0, 0);
			Assert.True(trace.GetFirstLimit(ref iTrace, ref iLimit, ref max, ref a, ref b, ref c, ref d));
			Assert.Equal(t2, iTrace);

			trace.SetLimitMode(2);
			trace.SetLimitMarkerMode(true);
			Assert.Equal(2, trace.GetLimitMode());
			Assert.True(trace.GetLimitMarkerMode());
			// The limit marker is restored at index 3 on a trace that has none yet, so the lower
			// indexes hold nothing. The walk finds only the restored one.
			trace.RestoreLimitMarker(t2, 3, true, false);
			bool annotation = false, title = true;
			Assert.True(trace.GetFirstLimitMarker(ref iTrace, ref iLimit, ref annotation, ref title));
			Assert.Equal(new object[] { t2, (short)3, true, false }, new object[] { iTrace, iLimit, annotation, title });
			Assert.False(trace.GetNextLimitMarker(ref iTrace, ref iLimit, ref annotation, ref title));
		}

		[Fact]
		public void RippleIsMeasuredWithinItsRangeAndRemoved()
		{
			// The inputs are 0 to 4 and the outputs −100, 3, 5, 4, 100. The range 1 to 3 takes the
			// outputs 3, 5, 4, so the ripple is 5 − 3 = 2. The outer extremes stay out of it.
			short t = AddTrace(-100, 3, 5, 4, 100);
			trace.AddRippleLimit(t, 1, 3, 0.5);
			short iTrace = -1, iRipple = -1;
			double low = 0, high = 0, ripple = 0;
			Assert.True(trace.GetFirstRipple(ref iTrace, ref iRipple, ref low, ref high, ref ripple));
			Assert.Equal(new double[] { t, 0, 1, 3, 2 }, new[] { iTrace, iRipple, low, high, ripple });
			Assert.False(trace.GetNextRipple(ref iTrace, ref iRipple, ref low, ref high, ref ripple));
			trace.RemoveRippleLimit(t, 0);
			Assert.False(trace.GetFirstRipple(ref iTrace, ref iRipple, ref low, ref high, ref ripple));
		}

		[Fact]
		public void DisplayRangesAutoScaleModesAndReset()
		{
			double lowIn = 0, lowOut = 0, highIn = 0, highOut = 0;
			trace.SetDisplayInputRange(0, 100);
			trace.SetDisplayOutputRange(-50, 50);
			trace.GetDimensions(ref lowIn, ref lowOut, ref highIn, ref highOut);
			Assert.Equal(new double[] { 0, -50, 100, 50 }, new[] { lowIn, lowOut, highIn, highOut });
			// Inputs 0, 1, 2 and outputs 5, −5, 1 scale the display to 0..2 for inputs and −5..5
			// for outputs, replacing the ranges set by hand.
			AddTrace(5, -5, 1);
			trace.AutoScale();
			trace.GetDimensions(ref lowIn, ref lowOut, ref highIn, ref highOut);
			Assert.Equal(new double[] { 0, -5, 2, 5 }, new[] { lowIn, lowOut, highIn, highOut });

			trace.SetZoomMode(2);
			trace.SetGraticuleMode(true);
			Assert.Equal(2, trace.GetZoomMode());
			Assert.True(trace.GetGraticuleMode());
			double re = 3, im = 4;
			// With iPolar 0 the pair comes back unchanged. With iPolar 1, (3, 4) becomes magnitude
			// 5 and angle atan2(4, 3) ≈ 53.1301 degrees.
			trace.PlaceData(0, ref re, ref im);
			Assert.Equal(new double[] { 3, 4 }, new[] { re, im });
			trace.PlaceData(1, ref re, ref im);
			Assert.Equal(new double[] { 5, 53.1301 }, new[] { re, Math.Round(im, 4) });

			// These calls only need to go through without throwing. Reset must clear the traces,
			// so the next trace added gets index 0 again.
			string text = "Hz";
			trace.SetPolar(true);
			trace.SetDisplayType("Log");
			trace.SetDisplayFormat(1);
			trace.SetInputLabel(ref text);
			trace.SetOutputLabel(ref text);
			trace.AddInputAbbrev(ref text, 1);
			trace.AddOutputAbbrev(ref text, 1);
			trace.SetSecureMode(1);
			trace.Init(ref text);
			trace.Refresh();
			trace.GetTime();
			trace.Reset();
			Assert.Equal(0, trace.AddTrace(2, 0, 1));
		}

		[Fact]
		public void PrintPrintsAPageEachCall()
		{
			trace.Print();
			trace.Print();
			Assert.Equal(2, ocx.PrintedPages);
		}

		[Fact]
		public void PropertiesWhileSwitchedOnAndShowHelpReachTheHandlers()
		{
			object propertiesSender = null;
			_DTraceEvents_ShowHelpEvent help = null;
			trace.Properties += (sender, e) => propertiesSender = sender;
			trace.ShowHelp += (sender, e) => help = e;
			trace.SetPropertiesEvent(1);
			// Properties is switched on first, so both requests reach their handlers. The control
			// passes itself as the sender and carries the help id through in the event.
			ocx.AskForProperties();
			ocx.AskForHelp(42);
			Assert.Same(trace, propertiesSender);
			Assert.Equal(42, help.nHelpID);
		}

		[Fact]
		public void PropertiesIsNotRaisedWhileSwitchedOff()
		{
			int raised = 0;
			trace.Properties += (sender, e) => raised++;
			// The first request comes before Properties is ever switched on, and the second after
			// switching it off again. Neither may raise the event.
			ocx.AskForProperties();
			trace.SetPropertiesEvent(1);
			trace.SetPropertiesEvent(0);
			ocx.AskForProperties();
			Assert.Equal(0, raised);
		}

		[Fact]
		public void CallBeforeOcxIsAttachedThrowsNamingTheMethod()
		{
			// This control is never added to a form, so it has no window and no OCX. A call on it
			// must throw, and the message must name the method.
			AxTrace unattached = new AxTrace();
			AxTrace.InvalidActiveXStateException e = Assert.Throws<AxTrace.InvalidActiveXStateException>(() => unattached.AddTrace(3, 0, 1));
			Assert.Contains("AddTrace", e.Message);
		}
	}
}
