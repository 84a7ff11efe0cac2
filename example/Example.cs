/*
 * Opens the given port, sends the third argument's text to the second, prints the outcome, and
 * closes the port.
 */
#:project ../src/HsSms.csproj
using System.Text;
using static HsSmsDllCs.HsSms;

int port = int.Parse(args[0]);
int result = HsSmsDllOpenCs(port, 9600, 8, 0, 1, 0, "", 0);
// A nonzero result from opening skips the send and goes straight to the error lookup.
if (result == 0) result = HsSmsDllSendCs(port, "", args[1], new(args[2]), args[2].Length, 0, 0, 0, null, 0);
if (result == 0) Console.WriteLine("sent");
else
{
	var error = new StringBuilder(99);
	int length = 99;
	HsSmsDllGetErrCs(result, error, ref length);
	Console.WriteLine(error);
}
HsSmsDllCloseCs(port);
