/*
 * Runs one AxTrace control in a window. After setting up a trace, a marker and a limit, it reads
 * back the marker, the first limit and the display bounds and prints each to the console.
 */
using System;
using System.Windows.Forms;
using Axtracelib;

namespace AxTraceExample
{
	// Shows a Form with an AxTrace docked on it; once it is shown, plots a few points, marks one and limits them.
	public static class Program
	{
		/// <summary>
		/// Windows Forms and ActiveX hosting need a single-threaded apartment on the UI thread.
		/// </summary>
		[STAThread]
		public static void Main()
		{
			Form form = new Form();
			AxTrace trace = new AxTrace();
			form.Text = "AxTrace example";
			trace.Dock = DockStyle.Fill;
			form.Controls.Add(trace);
			// AxHost creates the OCX only when the control's window handle is created, so calls
			// into the trace wait until the form is shown.
			form.Shown += delegate
			{
				double[] freqs = { 100, 200, 300, 400 }, levels = { -3, -1, 2, -2 };
				// Passing the first element by ref hands over the array's start, so freqs.Length
				// (4) values are read from there.
				short iTrace = trace.AddTraceList(freqs.Length, ref freqs[0], false);
				trace.SetTraceOutputArray(iTrace, ref levels[0]);
				short iMarker = trace.AddMarker(iTrace, 250, 0);
				trace.AddLineLimit(iTrace, 1, 100, 1, 400, 1);
				trace.AutoScale();

				double dInput = 0, dOutput = 0, dLowInput = 0, dLowOutput = 0, dHighInput = 0, dHighOutput = 0;
				short iLimit = 0;
				bool bMax = false;
				trace.GetMarker(iTrace, iMarker, ref dInput, ref dOutput);
				Console.WriteLine("GetMarker: input {0}, output {1}", dInput, dOutput);
				// iTrace is overwritten here with the trace that owns the first limit.
				trace.GetFirstLimit(ref iTrace, ref iLimit, ref bMax, ref dLowInput, ref dLowOutput, ref dHighInput, ref dHighOutput);
				Console.WriteLine("GetFirstLimit: trace {0}, limit {1}, max {2}, from ({3}, {4}) to ({5}, {6})", iTrace, iLimit, bMax, dLowInput, dLowOutput, dHighInput, dHighOutput);
				// These reuse the low and high variables, overwriting the limit values printed
				// above.
				trace.GetDimensions(ref dLowInput, ref dLowOutput, ref dHighInput, ref dHighOutput);
				Console.WriteLine("GetDimensions: input {0} to {1}, output {2} to {3}", dLowInput, dHighInput, dLowOutput, dHighOutput);
			};
			Application.Run(form);
		}
	}
}
