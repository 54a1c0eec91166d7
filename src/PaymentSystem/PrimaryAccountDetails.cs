/*
 * Holds an account holder's name, account number and date of birth, plus a plain AddressDetails
 * created in the constructor so it is never null. DateOfBirth is a string, so no date format is
 * enforced, and every string starts null.
 */
using WeltaTia.Common;
using WeltaTia.Common.SOAP;

namespace WeltaTia.PaymentSystem
{
	public class PrimaryAccountDetails
	{
		private AddressDetails		m_adAddressDetails;
		private string				m_szName;
		private string				m_szAccountNumber;
		private string				m_szDateOfBirth;


		public AddressDetails AddressDetails
		{
			get { return m_adAddressDetails; }
		}

		public string Name
		{
			get {return m_szName;}
			set {m_szName = value;}
		}

		public string AccountNumber
		{
			get {return m_szAccountNumber;}
			set {m_szAccountNumber = value;}
		}

		public string DateOfBirth
		{
			get {return m_szDateOfBirth;}
			set {m_szDateOfBirth = value;}
		}

		public PrimaryAccountDetails()
		{
			m_adAddressDetails = new AddressDetails();
		}
	}
}
