/*
 * Holds twenty-two card and terminal values for a chip transaction, each as a string with a plain
 * getter and setter. Nothing here is parsed, padded, checked or encoded: every value is stored and
 * returned exactly as given, and each stays null until set. Any format these values need must
 * therefore be met by the caller or by the code that reads them.
 */
using WeltaTia.Common;
using WeltaTia.Common.SOAP;

namespace WeltaTia.PaymentSystem
{
	public class ICCDetails
	{
		private string							m_szApplicationPANSequenceNumber;
		private string							m_szCryptogramTransactionType;
		/// <summary>
		/// Kept as a string, not a DateTime, so the text passes through in whatever format the
		/// caller supplies.
		/// </summary>
		private string							m_szTerminalTransactionDate;
		/// <summary>
		/// This is a string here, unlike the NullableInt32 CountryCode in AddressDetails, so the
		/// two cannot be exchanged without conversion.
		/// </summary>
		private string							m_szTerminalCountryCode;
		private string							m_szAuthorisationRequestCryptogram;
		private string							m_szTransactionCryptogram;
		private string							m_szApplicationInterchangeProfile;
		/// <summary>
		/// Counters and numbers are held as strings, so leading zeros and any other characters the
		/// caller supplies are kept unchanged.
		/// </summary>
		private string							m_szApplicationTransactionCounter;
		private string							m_szUnpredictableNumber;
		private string							m_szTerminalVerificationResult;
		private string							m_szIssuerApplicationData;
		private string							m_szApplicationUsageControl;
		private string							m_szCryptogramInformationData;
		private string							m_szCardholderVerificationMethodResults;
		private string							m_szApplicationIdentifier;
		private string							m_szTerminalApplicationVersionNumber;
		private string							m_szTransactionStatusInformation;
		private string							m_szEMVTerminalType;
		private string							m_szTerminalCapabilities;
		private string							m_szPOSEntryMode;
		private string							m_szOtherCardData;
		private string							m_szAuthorisationResponseCode;

		public string ApplicationPANSequenceNumber
		{
			get { return m_szApplicationPANSequenceNumber; }
			set { m_szApplicationPANSequenceNumber = value; }
		}

		public string CryptogramTransactionType
		{
			get { return m_szCryptogramTransactionType; }
			set { m_szCryptogramTransactionType = value; }
		}

		public string TerminalTransactionDate
		{
			get { return m_szTerminalTransactionDate; }
			set { m_szTerminalTransactionDate = value; }
		}

		public string TerminalCountryCode
		{
			get { return m_szTerminalCountryCode; }
			set { m_szTerminalCountryCode = value; }
		}

		public string AuthorisationRequestCryptogram
		{
			get { return m_szAuthorisationRequestCryptogram; }
			set { m_szAuthorisationRequestCryptogram = value; }
		}

		public string TransactionCryptogram
		{
			get { return m_szTransactionCryptogram; }
			set { m_szTransactionCryptogram = value; }
		}

		public string ApplicationInterchangeProfile
		{
			get { return m_szApplicationInterchangeProfile; }
			set { m_szApplicationInterchangeProfile = value; }
		}

		public string ApplicationTransactionCounter
		{
			get { return m_szApplicationTransactionCounter; }
			set { m_szApplicationTransactionCounter = value; }
		}

		public string UnpredictableNumber
		{
			get { return m_szUnpredictableNumber; }
			set { m_szUnpredictableNumber = value; }
		}

		public string TerminalVerificationResult
		{
			get { return m_szTerminalVerificationResult; }
			set { m_szTerminalVerificationResult = value; }
		}

		public string IssuerApplicationData
		{
			get { return m_szIssuerApplicationData; }
			set { m_szIssuerApplicationData = value; }
		}

		public string ApplicationUsageControl
		{
			get { return m_szApplicationUsageControl; }
			set { m_szApplicationUsageControl = value; }
		}

		public string CryptogramInformationData
		{
			get { return m_szCryptogramInformationData; }
			set { m_szCryptogramInformationData = value; }
		}

		public string CardholderVerificationMethodResults
		{
			get { return m_szCardholderVerificationMethodResults; }
			set { m_szCardholderVerificationMethodResults = value; }
		}

		public string ApplicationIdentifier
		{
			get { return m_szApplicationIdentifier; }
			set { m_szApplicationIdentifier = value; }
		}

		public string TerminalApplicationVersionNumber
		{
			get { return m_szTerminalApplicationVersionNumber; }
			set { m_szTerminalApplicationVersionNumber = value; }
		}

		public string TransactionStatusInformation
		{
			get { return m_szTransactionStatusInformation; }
			set { m_szTransactionStatusInformation = value; }
		}

		public string EMVTerminalType
		{
			get { return m_szEMVTerminalType; }
			set { m_szEMVTerminalType = value; }
		}

		public string TerminalCapabilities
		{
			get { return m_szTerminalCapabilities; }
			set { m_szTerminalCapabilities = value; }
		}

		public string POSEntryMode
		{
			get { return m_szPOSEntryMode; }
			set { m_szPOSEntryMode = value; }
		}

		public string OtherCardData
		{
			get { return m_szOtherCardData; }
			set { m_szOtherCardData = value; }
		}

		public string AuthorisationResponseCode
		{
			get { return m_szAuthorisationResponseCode; }
			set { m_szAuthorisationResponseCode = value; }
		}

		/// <summary>
		/// Sets nothing, so a new instance starts with every property null.
		/// </summary>
		public ICCDetails()
		{

		}
	}
}
