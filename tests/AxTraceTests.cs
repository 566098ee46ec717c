using System;
using System.Windows.Forms;
using Axtracelib;
using Xunit;

namespace Axtracelib.Tests
{
	public class AxTraceTests
	{
		[Fact]
		public void J9_CallBeforeOcxIsAttachedThrowsNamingTheMethod()
		{
			AxTrace trace = new AxTrace();
			AxTrace.InvalidActiveXStateException e = Assert.Throws<AxTrace.InvalidActiveXStateException>(() => trace.AddTrace(3, 0, 1));
			Assert.Contains("AddTrace", e.ToString());
		}
	}
}
