/*
 * Defines merchant and shipping contact records built on a shared AddressDetails base.
 * MerchantDetails and ShippingDetails each create their address object in the constructor and
 * expose it without a setter, so it is never null and is filled in place. BusinessAddress and
 * ShippingAddress add nothing to AddressDetails; they only give each use its own type. All strings
 * are stored unchecked and start null.
 */
using WeltaTia.Common;
using WeltaTia.Common.SOAP;

namespace WeltaTia.PaymentSystem
{
	public class MerchantDetails
	{
		private BusinessAddress		m_adBusinessAddress;
		private string				m_szMerchantName;
		private string				m_szMerchantIdentifier;
		private string				m_szEmailAddress;
		private string				m_szPhoneNumber;


		public BusinessAddress BusinessAddress
		{
			get { return m_adBusinessAddress; }
		}

		public string MerchantName
		{
			get {return m_szMerchantName;}
			set {m_szMerchantName = value;}
		}

		public string MerchantIdentifier
		{
			get { return m_szMerchantIdentifier; }
			set { m_szMerchantIdentifier = value; }
		}

		public string EmailAddress
		{
			get { return m_szEmailAddress; }
			set { m_szEmailAddress = value; }
		}

		public string PhoneNumber
		{
			get { return m_szPhoneNumber; }
			set { m_szPhoneNumber = value; }
		}

		public MerchantDetails()
		{
			m_adBusinessAddress = new BusinessAddress();
		}
	}

	/// <summary>
	/// Has the same shape as the contact part of MerchantDetails, but with a single Name and a
	/// ShippingAddress in place of a BusinessAddress.
	/// </summary>
	public class ShippingDetails
	{
		private string				m_szName;
		private string				m_szEmailAddress;
		private string				m_szPhoneNumber;
		private ShippingAddress		m_saShippingAddress;


		public ShippingAddress ShippingAddress
		{
			get { return m_saShippingAddress; }
		}

		public string Name
		{
			get {return m_szName;}
			set {m_szName = value;}
		}

		public string EmailAddress
		{
			get {return m_szEmailAddress;}
			set {m_szEmailAddress = value;}
		}

		public string PhoneNumber
		{
			get {return m_szPhoneNumber;}
			set {m_szPhoneNumber = value;}
		}

		public ShippingDetails()
		{
			m_saShippingAddress = new ShippingAddress();
		}
	}

	public class ShippingAddress : AddressDetails
	{
		public ShippingAddress()
		{
		}
	}

	public class BusinessAddress : AddressDetails
	{
		public BusinessAddress()
		{
		}
	}

	public class AddressDetails
	{
		private string					m_szAddress1;
		private string					m_szAddress2;
		private string					m_szAddress3;
		private string					m_szAddress4;
		private string					m_szCity;
		private string					m_szState;
		private string					m_szPostCode;
		/// <summary>
		/// The country code is held in a nullable integer wrapper created by the constructor, while
		/// the string fields start null. It has no setter, so it is set through the returned
		/// instance.
		/// </summary>
		private NullableInt32			m_nCountryCode;


		public string Address1
		{
            get { return m_szAddress1; }
			set { m_szAddress1 = value; }
		}

		public string Address2
		{
			get { return m_szAddress2; }
			set { m_szAddress2 = value; }
		}

		public string Address3
		{
			get { return m_szAddress3; }
			set { m_szAddress3 = value; }
		}

		public string Address4
		{
			get { return m_szAddress4; }
			set { m_szAddress4 = value; }
		}

		public string City
		{
			get { return m_szCity; }
			set { m_szCity = value; }
		}

		public string State
		{
			get { return m_szState; }
			set { m_szState = value; }
		}

		public string PostCode
		{
			get { return m_szPostCode; }
			set { m_szPostCode = value; }
		}

		public NullableInt32 CountryCode
		{
			get { return m_nCountryCode; }
		}

		public AddressDetails()
		{
			m_nCountryCode = new NullableInt32();
		}
	}
}
