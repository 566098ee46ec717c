// Stand-in for the ActiveX container. Mono's System.Windows.Forms.AxHost does not implement ActiveX
// (its GetOcx and connection points throw), so this AxHost is compiled into the wrapper's assembly in its
// place (warning CS0436), with only what AxTrace uses. When the control's window is created it creates the
// OCX registered under the CLSID (the class of this assembly that carries that Guid), then calls
// AttachInterfaces and CreateSink; when the window is destroyed, DetachSink.
using System.Collections.Generic;

namespace System.Windows.Forms
{
	public abstract class AxHost : Control
	{
		private Guid clsid;
		private object ocx;

		protected AxHost(string clsid)
		{
			this.clsid = new Guid(clsid);
		}

		public object GetOcx()
		{
			return ocx;
		}

		protected virtual void AttachInterfaces()
		{
		}

		protected virtual void CreateSink()
		{
		}

		protected virtual void DetachSink()
		{
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if (ocx == null)
				ocx = Activator.CreateInstance(Array.Find(typeof(AxHost).Assembly.GetTypes(), t => t.GUID == clsid));
			AttachInterfaces();
			CreateSink();
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			DetachSink();
			base.OnHandleDestroyed(e);
		}

		[AttributeUsage(AttributeTargets.Class, Inherited = false)]
		public sealed class ClsidAttribute : Attribute
		{
			public ClsidAttribute(string clsid)
			{
			}
		}

		public enum ActiveXInvokeKind
		{
			MethodInvoke
		}

		public class InvalidActiveXStateException : Exception
		{
			public InvalidActiveXStateException(string name, ActiveXInvokeKind kind) :
				base(name + " (" + kind + ") was called before the ActiveX control was attached.")
			{
			}
		}

		// Connects the sink to the OCX's events (the OCX keeps its sinks); Disconnect takes it off.
		public class ConnectionPointCookie
		{
			private List<tracelib._DTraceEvents> sinks;
			private tracelib._DTraceEvents sink;

			public ConnectionPointCookie(object source, object sink, Type eventInterface)
			{
				this.sinks = ((tracelib.TraceOcx)source).sinks;
				this.sink = (tracelib._DTraceEvents)sink;
				sinks.Add(this.sink);
			}

			public void Disconnect()
			{
				sinks.Remove(sink);
			}
		}
	}
}
