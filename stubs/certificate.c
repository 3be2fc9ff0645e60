/*
 * Part of the stand-in for the native trace library (see trace_library.c): DecodePemCertificate.
 * OpenSSL (libssl-dev) reads the PEM certificate; this fills Wrapper.TraceDecodedCertificate from it.
 */

#define _GNU_SOURCE
#include <string.h>
#include <time.h>

#include <openssl/bio.h>
#include <openssl/pem.h>
#include <openssl/x509.h>
#include <openssl/x509v3.h>

#include "trace_library.h"

#define TRACE_MAX_TEXT_LEN 1024
#define TRACE_MAX_ADDR_LEN 256
#define TRACE_DECODE_MAX_SANS 100

/* Wrapper.TraceKeyUsage */
enum
{
	KeyDigitalSignature = 0x001, KeyNonRepudiation = 0x002, KeyEncipherment = 0x004, KeyDataEncipherment = 0x008,
	KeyAgreement = 0x010, KeyCertSign = 0x020, KeyCrlSign = 0x040, KeyEncipherOnly = 0x080, KeyDecipherOnly = 0x100
};

/* Wrapper.TraceDecodedCertificate: default layout, no StructLayout in Wrapper.cs */
typedef struct
{
	unsigned char Issuer[TRACE_MAX_TEXT_LEN];
	unsigned char Subject[TRACE_MAX_TEXT_LEN];
	unsigned char SerialNumber[TRACE_MAX_ADDR_LEN];
	uint64_t UTCValidFrom;
	uint64_t UTCValidUntil;
	int32_t KeyUsage;
	int32_t ExtendedKeyUsage;
	int32_t CertificateAuthority;
	uint32_t SansCount;
	struct { unsigned char Name[TRACE_MAX_ADDR_LEN]; } Sans[TRACE_DECODE_MAX_SANS];
} TraceDecodedCertificate;

/* Marshal.SizeOf and OffsetOf under Mono */
_Static_assert(sizeof(TraceDecodedCertificate) == 27936, "TraceDecodedCertificate");
_Static_assert(offsetof(TraceDecodedCertificate, UTCValidFrom) == 2304, "UTCValidFrom");
_Static_assert(offsetof(TraceDecodedCertificate, Sans) == 2336, "Sans");

/* What a BIO holds, as text cut to the field's size. */
static void bio_text(BIO *Bio, unsigned char *Field, size_t Size)
{
	char *Data;
	long Length = BIO_get_mem_data(Bio, &Data);

	memset(Field, 0, Size);
	memcpy(Field, Data, Length < (long) Size ? (size_t) Length : Size - 1);
	BIO_free(Bio);
}

static void name_text(const X509_NAME *Name, unsigned char *Field, size_t Size)
{
	BIO *Bio = BIO_new(BIO_s_mem());

	X509_NAME_print_ex(Bio, Name, 0, (XN_FLAG_ONELINE & ~ASN1_STRFLGS_ESC_MSB) | ASN1_STRFLGS_UTF8_CONVERT);
	bio_text(Bio, Field, Size);
}

/* UTC seconds since 1970 */
static uint64_t utc_seconds(const ASN1_TIME *Time)
{
	struct tm Tm;

	if (!Time || !ASN1_TIME_to_tm(Time, &Tm))
		return 0;
	return (uint64_t) timegm(&Tm);
}

/* Wrapper.TraceExtKeyUsage, from the extended key usage's purposes */
static int32_t extended_key_usage(X509 *Certificate)
{
	static const int Nids[] =
	{
		NID_server_auth, NID_client_auth, NID_email_protect, NID_code_sign, NID_OCSP_sign, NID_time_stamp, NID_dvcs,
		NID_anyExtendedKeyUsage, NID_ms_sgc, NID_ns_sgc
	};
	EXTENDED_KEY_USAGE *Usage = X509_get_ext_d2i(Certificate, NID_ext_key_usage, NULL, NULL);
	int32_t Bits = 0;

	for (int i = 0; Usage && i < sk_ASN1_OBJECT_num(Usage); i++)
	{
		int Nid = OBJ_obj2nid(sk_ASN1_OBJECT_value(Usage, i));
		for (size_t k = 0; k < sizeof(Nids) / sizeof(Nids[0]); k++)
			if (Nid == Nids[k])
				Bits |= 1 << k;
	}
	EXTENDED_KEY_USAGE_free(Usage);
	return Bits;
}

static int32_t key_usage(X509 *Certificate)
{
	static const struct { uint32_t Ku; int32_t Bit; } Map[] =
	{
		{ KU_DIGITAL_SIGNATURE, KeyDigitalSignature }, { KU_NON_REPUDIATION, KeyNonRepudiation },
		{ KU_KEY_ENCIPHERMENT, KeyEncipherment }, { KU_DATA_ENCIPHERMENT, KeyDataEncipherment },
		{ KU_KEY_AGREEMENT, KeyAgreement }, { KU_KEY_CERT_SIGN, KeyCertSign }, { KU_CRL_SIGN, KeyCrlSign },
		{ KU_ENCIPHER_ONLY, KeyEncipherOnly }, { KU_DECIPHER_ONLY, KeyDecipherOnly }
	};
	uint32_t Usage = X509_get_key_usage(Certificate);
	int32_t Bits = 0;

	if (!(X509_get_extension_flags(Certificate) & EXFLAG_KUSAGE))
		return 0;
	for (size_t i = 0; i < sizeof(Map) / sizeof(Map[0]); i++)
		if (Usage & Map[i].Ku)
			Bits |= Map[i].Bit;
	return Bits;
}

EXPORT int32_t ant_trace_decode_pem_certificate(const char *Pem, TraceDecodedCertificate *Result)
{
	BIO *In;
	X509 *Certificate;
	BIGNUM *Serial;
	GENERAL_NAMES *Sans;

	if (!Pem || !Result)
		return TraceInvalidParameter;
	memset(Result, 0, sizeof(*Result));
	In = BIO_new_mem_buf(Pem, -1);
	Certificate = PEM_read_bio_X509(In, NULL, NULL, NULL);
	BIO_free(In);
	if (!Certificate)
		return TraceIllegalFormat;

	name_text(X509_get_issuer_name(Certificate), Result->Issuer, sizeof(Result->Issuer));
	name_text(X509_get_subject_name(Certificate), Result->Subject, sizeof(Result->Subject));
	Serial = ASN1_INTEGER_to_BN(X509_get0_serialNumber(Certificate), NULL);
	if (Serial)
	{
		char *Hex = BN_bn2hex(Serial);
		strncpy((char *) Result->SerialNumber, Hex, sizeof(Result->SerialNumber) - 1);
		OPENSSL_free(Hex);
		BN_free(Serial);
	}
	Result->UTCValidFrom = utc_seconds(X509_get0_notBefore(Certificate));
	Result->UTCValidUntil = utc_seconds(X509_get0_notAfter(Certificate));
	Result->KeyUsage = key_usage(Certificate);
	Result->ExtendedKeyUsage = extended_key_usage(Certificate);
	Result->CertificateAuthority = (X509_get_extension_flags(Certificate) & EXFLAG_CA) != 0;

	Sans = X509_get_ext_d2i(Certificate, NID_subject_alt_name, NULL, NULL);
	for (int i = 0; Sans && i < sk_GENERAL_NAME_num(Sans) && Result->SansCount < TRACE_DECODE_MAX_SANS; i++)
	{
		BIO *Text = BIO_new(BIO_s_mem());
		GENERAL_NAME_print(Text, sk_GENERAL_NAME_value(Sans, i));
		bio_text(Text, Result->Sans[Result->SansCount].Name, TRACE_MAX_ADDR_LEN);
		Result->SansCount++;
	}
	GENERAL_NAMES_free(Sans);
	X509_free(Certificate);
	return TraceSuccess;
}
