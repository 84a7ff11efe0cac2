/* Stand-in for the native library HsSmsDll and its GSM modem: one modem in memory per port. */
#include <stdio.h>
#include <string.h>
#include <time.h>

enum { EV_NEW_MSG = 1, EV_MSG_READ }; /* arg1: the message's index */
enum { ERR_PORT = -1, ERR_FULL = -2, ERR_INDEX = -3, ERR_NO_SMSC = -4 };
enum { PORTS = 16, SLOTS = 8 };
static const char *errors[] = { "unknown error", "port not open", "store full", "no such message", "no SMSC" };

typedef struct { int used, read, evt, arg1; char from[24], ts[24], text[161]; } Msg;
static struct { int open, count; char smsc[24]; Msg slot[SLOTS], ev[2 * SLOTS]; } modems[PORTS], *m;

/* Points m at the modem on portno; false when it is not open */
static int found(int portno) { return portno >= 0 && portno < PORTS && (m = &modems[portno])->open; }
static int stored(int i) { return i >= 0 && i < SLOTS && m->slot[i].used; }
static void push(Msg e) { if (m->count < 2 * SLOTS) m->ev[m->count++] = e; }
static void put(char *dest, int *len, const char *s) { if (*len > 0) snprintf(dest, *len, "%s", s); *len = strlen(s); }
/* XOR, but a byte that would become NUL stays: its own inverse */
static void scramble(char *t, const char *key, int bits)
{
	for (int i = 0, n = strnlen(key, bits / 8); n > 0 && t[i]; i++) if (t[i] != key[i % n]) t[i] ^= key[i % n];
}

int HsSmsDllOpenCs(int portno, int baudrate, int databits, int parity, int stopbits, int use_fc, const char *pin, int init_wait_secs)
{
	if (portno < 0 || portno >= PORTS) return ERR_PORT;
	modems[portno].open = 1;
	return 0;
}

int HsSmsDllCloseCs(int portno)
{
	if (!found(portno)) return ERR_PORT;
	m->open = 0;
	return 0;
}

int HsSmsDllReadEventsCs(int portno, int *evt, int *arg1, int *arg2, int *arg3, char *status, int *status_len, char *sender_number, int *number_len, char *timestamp, int *timestamp_len, char *msg_text, int *msg_text_len)
{
	if (!found(portno)) return ERR_PORT;
	if (!m->count) return 0;
	Msg e = m->ev[0];
	memmove(m->ev, m->ev + 1, --m->count * sizeof e);
	*evt = e.evt, *arg1 = e.arg1, *arg2 = *arg3 = 0;
	put(status, status_len, e.evt != EV_MSG_READ ? "" : e.read ? "REC READ" : "REC UNREAD");
	put(sender_number, number_len, e.from);
	put(timestamp, timestamp_len, e.ts);
	put(msg_text, msg_text_len, e.text);
	return 1;
}

int HsSmsDllSendCs(int portno, const char *smsc_number, const char *dest_number, char *sms_text, int sms_text_len, int text_encoding, int is_encryption_on, int encryption_alg, char *encryption_key, int encrypt_key_bits)
{
	time_t now = time(NULL);
	int i = 0;
	if (!found(portno)) return ERR_PORT;
	if (smsc_number && *smsc_number) snprintf(m->smsc, sizeof m->smsc, "%s", smsc_number);
	while (stored(i)) i++;
	if (i == SLOTS) return ERR_FULL;
	Msg *s = &m->slot[i];
	*s = (Msg){ 1 };
	snprintf(s->from, sizeof s->from, "%s", dest_number);
	snprintf(s->text, sizeof s->text, "%.*s", sms_text_len, sms_text);
	strftime(s->ts, sizeof s->ts, "%y/%m/%d,%T", localtime(&now));
	if (is_encryption_on) scramble(s->text, encryption_key, encrypt_key_bits);
	push((Msg){ .evt = EV_NEW_MSG, .arg1 = i });
	return 0;
}

int HsSmsDllReadCs(int portno, int msg_index, int text_encoding, int is_encryption_on, int decryption_alg, char *decryption_key, int decrypt_key_bits)
{
	if (!found(portno)) return ERR_PORT;
	if (!stored(msg_index)) return ERR_INDEX;
	Msg e = m->slot[msg_index];
	m->slot[msg_index].read = 1;
	e.evt = EV_MSG_READ, e.arg1 = msg_index;
	if (is_encryption_on) scramble(e.text, decryption_key, decrypt_key_bits);
	push(e);
	return 0;
}

int HsSmsDllDeleteCs(int portno, int msg_index)
{
	if (!found(portno)) return ERR_PORT;
	if (!stored(msg_index)) return ERR_INDEX;
	m->slot[msg_index].used = 0;
	return 0;
}

int HsSmsDllGetErrCs(int error, char *errstr, int *errstr_len)
{
	put(errstr, errstr_len, errors[error < 0 && error >= ERR_NO_SMSC ? -error : 0]);
	return 0;
}

int HsSmsDllGetSmscCS(int portno)
{
	return !found(portno) ? ERR_PORT : *m->smsc ? 0 : ERR_NO_SMSC;
}

int HsSmsDllReadSmsc(int portno, void *pdest)
{
	int r = HsSmsDllGetSmscCS(portno);
	if (!r) strcpy(pdest, m->smsc);
	return r;
}
