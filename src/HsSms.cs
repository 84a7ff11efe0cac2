using System.Text;
using System.Runtime.InteropServices;

namespace HsSmsDllCs
{
	/// <summary>
	/// Static P/Invoke declarations for the native modem library; every call after opening
	/// identifies the modem by the port number given to HsSmsDllOpenCs. Strings use the default
	/// ANSI marshalling, so non-ANSI characters do not survive the crossing.
	/// </summary>
	public class HsSms
	{
		/// <summary>
		/// Callback shape with the same event and argument fields as HsSmsDllReadEventsCs; the
		/// managed delegate must stay referenced for as long as native code may invoke it, or it
		/// can be collected.
		/// </summary>
		public delegate void HsSmsDllCsCB(int portno, int evt, int arg1, int arg2, int arg3);

		// int HsSmsDllOpenCs(int portno, int baudrate, int databits, int parity, int stopbits, int use_fc, const char *pin, int init_wait_secs)
		[DllImport("HsSmsDll.dll")]
        public static extern int HsSmsDllOpenCs(int portno, int baudrate, int databits, int parity, int stopbits, int use_fc, string pin, int init_wait_secs);
	
		// long HsSmsDllCloseCs(int portno)
		[DllImport("HsSmsDll.dll")]
		public static extern int HsSmsDllCloseCs(int portno);
		
		// int HsSmsDllReadEventsCs(int portno, int *evt, int *arg1, int *arg2, int *arg3, char *status, int *status_len, char *sender_number, int *number_len, char *timestamp, int *timestamp_len, char *msg_text, int *msg_text_len);
		[DllImport("HsSmsDll.dll")]
		public static extern int HsSmsDllReadEventsCs(int portno, ref int evt, 
											   ref int arg1, ref int arg2, ref int arg3, 
											   StringBuilder status, ref int status_len,
											   StringBuilder sender_number, ref int number_len,
											   StringBuilder timestamp, ref int timestamp_len,
											   StringBuilder msg_text, ref int msg_text_len
											   );

		// int HsSmsDllSendCs(int portno, const char *smsc_number, const char *dest_number, char *sms_text, int sms_text_len, int text_encoding, int is_encryption_on, int encryption_alg, char *encryption_key, int encrypt_key_bits)
		[DllImport("HsSmsDll.dll")]
		public static extern int HsSmsDllSendCs( int portno, string smsc_number,
												string dest_number, StringBuilder sms_text, 
												int sms_text_len, int text_encoding, 
												int is_encryption_on, int encryption_alg, 
												StringBuilder encryption_key, int encrypt_key_bits );

		// int HsSmsDllReadCs(int portno, int msg_index, int text_encoding, int is_encryption_on, int decryption_alg, char *decryption_key, int decrypt_key_bits)
		[DllImport("HsSmsDll.dll")]
		public static extern int HsSmsDllReadCs(int portno, int msg_index, int text_encoding, 
											  int is_encryption_on, int decryption_alg,
											  StringBuilder decryption_key, int decrypt_key_bits );

		// int HsSmsDllDeleteCs( int portno, int msg_index );
		[DllImport("HsSmsDll.dll")]
		public static extern int HsSmsDllDeleteCs( int portno, int msg_index );

		// int HsSmsDllGetErrCs(int error, char *errstr, int *errstr_len)
		[DllImport("HsSmsDll.dll")]
		public static extern int HsSmsDllGetErrCs( int error, StringBuilder errstr, 
												  ref int errstr_len);

		// int HsSmsDllGetSmscCS( int portno )
		[DllImport("HsSmsDll.dll")]
		public static extern int HsSmsDllGetSmscCS( int portno);
		
		// int HsSmsDllReadSmsc( int portno, void *pdest )
		[DllImport("HsSmsDll.dll")]
		public static extern int HsSmsDllReadSmsc( int portno, StringBuilder pdest);
	}
}
