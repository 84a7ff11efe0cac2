/*
 * xUnit tests of the HsSms calls on separate ports: sending then reading back events, and delete,
 * SMSC, close and error lookup. NextEvent formats one event from the shared builders for the
 * asserts.
 */
#:package xunit.v3@3.2.2
#:project ../src/HsSms.csproj
using System.Text;
using Xunit;
using static HsSmsDllCs.HsSms;

public class HsSmsCalls
{
	StringBuilder status = new(99), sender = new(99), time = new(99), text = new(99);
	int evt, index, arg, l1, l2, l3, l4 = 99;

	string NextEvent(int port)
	{
		// By-ref lengths are reset to each builder's capacity of 99 before every read.
		l1 = l2 = l3 = l4 = 99;
		HsSmsDllReadEventsCs(port, ref evt, ref index, ref arg, ref arg, status, ref l1, sender, ref l2, time, ref l3, text, ref l4);
		// Empty builders leave blank fields, so a bare event formats as "1 0   ".
		return $"{evt} {index} {status} {sender} {text}";
	}

	static void OpenAndSend(int port)
	{
		HsSmsDllOpenCs(port, 9600, 8, 0, 1, 0, "", 0);
		HsSmsDllSendCs(port, "+4479111", "+4479000", new("first"), 5, 0, 0, 0, null, 0);
	}

	[Fact]
	public void SendAndRead()
	{
		OpenAndSend(1);
		HsSmsDllSendCs(1, "", "+4479001", new("second"), 6, 0, 1, 0, new("key"), 24);
		Assert.Equal("1 0   ", NextEvent(1));
		Assert.Equal("1 1   ", NextEvent(1));
		HsSmsDllReadCs(1, 0, 0, 0, 0, null, 0);
		HsSmsDllReadCs(1, 1, 0, 1, 0, new("key"), 24);
		Assert.Equal("2 0 REC UNREAD +4479000 first", NextEvent(1));
		Assert.Equal("2 1 REC UNREAD +4479001 second", NextEvent(1));
	}

	[Fact]
	public void DeleteSmscAndClose()
	{
		OpenAndSend(2);
		Assert.Equal(0, HsSmsDllDeleteCs(2, 0));
		Assert.True(HsSmsDllDeleteCs(2, 0) < 0);
		Assert.Equal(0, HsSmsDllGetSmscCS(2));
		HsSmsDllReadSmsc(2, text);
		Assert.Equal("+4479111", $"{text}");
		Assert.Equal(0, HsSmsDllCloseCs(2));
		Assert.Equal(-1, HsSmsDllCloseCs(2));
		// xUnit builds a new instance per test, so l4 still holds its initial 99 here.
		HsSmsDllGetErrCs(-1, text, ref l4);
		Assert.Equal("port not open", $"{text}");
	}
}
