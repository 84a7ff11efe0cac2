using System.Text;
using Xunit;
using static HsSmsDllCs.HsSms;

public class HsSmsTests
{
	StringBuilder status = new(99), sender = new(99), time = new(99), text = new(99);
	int evt, index, arg, l1, l2, l3, l4 = 99;

	string NextEvent(int port)
	{
		l1 = l2 = l3 = l4 = 99;
		HsSmsDllReadEventsCs(port, ref evt, ref index, ref arg, ref arg, status, ref l1, sender, ref l2, time, ref l3, text, ref l4);
		return $"{evt} {index} {status} {sender} {time} {text}";
	}

	static void OpenAndSend(int port, string sms)
	{
		HsSmsDllOpenCs(port, 9600, 8, 0, 1, 0, "", 0);
		HsSmsDllSendCs(port, "+4479111", "+4479000", new(sms), sms.Length, 0, 0, 0, null, 0);
	}

	[Fact]
	public void OpenAndClose()
	{
		HsSmsDllOpenCs(1, 9600, 8, 0, 1, 0, "", 0);
		Assert.Equal(0, HsSmsDllCloseCs(1));
		HsSmsDllGetErrCs((int)HsSmsDllCloseCs(1), text, ref l4);
		Assert.Equal("port not open", $"{text}");
	}

	[Fact]
	public void SendAndReadThroughEvents()
	{
		OpenAndSend(2, "first");
		HsSmsDllSendCs(2, "", "+4479000", new("second"), 6, 0, 1, 0, new("key"), 24);
		Assert.Equal("1 0    ", NextEvent(2));
		Assert.Equal("1 1    ", NextEvent(2));
		HsSmsDllReadCs(2, 1, 0, 1, 0, new("key"), 24);
		HsSmsDllReadCs(2, 1, 0, 0, 0, null, 0);
		HsSmsDllReadCs(2, 0, 0, 0, 0, null, 0);
		Assert.Matches(@"^2 1 REC UNREAD \+4479000 \d\d/\d\d/\d\d,\d\d:\d\d:\d\d second$", NextEvent(2));
		Assert.Matches("^2 1 REC READ .*(?<!second)$", NextEvent(2));
		Assert.EndsWith(" first", NextEvent(2));
	}

	[Fact]
	public void Delete()
	{
		OpenAndSend(3, "gone");
		Assert.Equal(0, HsSmsDllDeleteCs(3, 0));
		Assert.True(HsSmsDllDeleteCs(3, 0) < 0);
	}

	[Fact]
	public void Smsc()
	{
		OpenAndSend(4, "hi");
		Assert.Equal(0, HsSmsDllGetSmscCS(4));
		HsSmsDllReadSmsc(4, text);
		Assert.Equal("+4479111", $"{text}");
	}
}
