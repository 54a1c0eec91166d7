/*
 * Holds the data of a payment request: gateway entry points with their metric and retry counts,
 * free name/value variables, and customer, card, merchant and transaction details. Nested parts
 * such as the billing address, the card dates and the transaction sub-objects are getter-only and
 * created by their owner's constructor, so callers fill them in place and never find them null.
 * Numbers and flags that may be unset are NullableInt32 or NullableBool objects, also created up
 * front. The entry point classes refuse to return values until Initialise has run.
 */
using System;

using WeltaTia.Common.SOAP;
using WeltaTia;
using WeltaTia.Common;

namespace WeltaTia.PaymentSystem
{
	/// <summary>
	/// Entry point URL and metric, readable only after Initialise. The public constructor leaves
	/// the object uninitialised.
	/// </summary>
	public class GatewayEntryPoint
	{
		private string m_szEntryPointURL;
		private int m_nMetric;

		private bool m_boInitialised;

		public string EntryPointURL
		{
			get 
			{
				// Reading before Initialise throws rather than returning null or zero.
				if (!m_boInitialised)
				{
					throw (new System.Exception("Class not initialised"));
				}
				return m_szEntryPointURL; 
			}
		}

		public int Metric
		{
			get 
			{
				if (!m_boInitialised)
				{
					throw (new System.Exception("Class not initialised"));
				}
				return m_nMetric;
			}
		}

		internal void Initialise(string szEntryPointURL, int nMetric)
		{
			m_szEntryPointURL = szEntryPointURL;
			m_nMetric = nMetric;

			m_boInitialised = true;
		}

		internal GatewayEntryPoint(string szEntryPointURL, int nMetric)
		{
			Initialise(szEntryPointURL, nMetric);
		}

		public GatewayEntryPoint()
		{
			m_boInitialised = false;
		}
	}
	
	/// <summary>
	/// Adds a retry count and keeps its own initialised flag, separate from the one in
	/// GatewayEntryPoint. The three-argument Initialise is the one path shown that sets both.
	/// </summary>
	public class RequestGatewayEntryPoint : GatewayEntryPoint
	{
		private int m_nRetryAttempts;
		/// <summary>
		/// A second flag, distinct from the private field in GatewayEntryPoint; only RetryAttempts
		/// checks it.
		/// </summary>
		private bool m_boInitialised;

		public int RetryAttempts
		{
			get 
			{
				if (!m_boInitialised)
				{
					throw (new System.Exception("Class not initialised"));
				}
				return m_nRetryAttempts;
			}
		}

		/// <summary>
		/// Calls the base two-argument Initialise first, which sets the base flag, then stores the
		/// retry count and sets this class's flag. Calling only the base Initialise from inside the
		/// assembly leaves RetryAttempts throwing.
		/// </summary>
		public void Initialise(string szEntryPointURL, int nMetric, int nRetryAttempts)
		{
			Initialise(szEntryPointURL, nMetric);
			m_nRetryAttempts = nRetryAttempts;

			m_boInitialised = true;
		}

		/// <summary>
		/// The base parameterless constructor runs first and clears the base flag; Initialise then
		/// sets both flags.
		/// </summary>
		public RequestGatewayEntryPoint(string szEntryPointURL, int nMetric, int nRetryAttempts)
		{
			Initialise(szEntryPointURL, nMetric, nRetryAttempts);
		}

		public RequestGatewayEntryPoint()
		{
			m_boInitialised = false;
		}
	}

	public class RequestGatewayEntryPointList
	{
		System.Collections.ArrayList m_lrgepRequestGatewayEntryPoint;

		public RequestGatewayEntryPoint this[int nIndex]
		{
			get
			{
				if ((nIndex < 0) || (nIndex >= m_lrgepRequestGatewayEntryPoint.Count))
				{
					throw (new System.Exception("Array index out of bounds"));
				}
				return (RequestGatewayEntryPoint) m_lrgepRequestGatewayEntryPoint[nIndex];
			}
		}

		public int Count
		{
			get { return m_lrgepRequestGatewayEntryPoint.Count; }
		}

		/// <summary>
		/// Sorts in place. The comparer receives RequestGatewayEntryPoint objects, and the
		/// resulting order is whatever that comparer defines.
		/// </summary>
		public void Sort(System.Collections.IComparer iComparer)
		{
			m_lrgepRequestGatewayEntryPoint.Sort(iComparer);
		}

		/// <summary>
		/// Entries are created already initialised, so their getters do not throw.
		/// </summary>
		public void Add(string szEntryPointURL, int nMetric, int nRetryAttempts)
		{
			m_lrgepRequestGatewayEntryPoint.Add(new RequestGatewayEntryPoint(szEntryPointURL, nMetric, nRetryAttempts));
		}


		public RequestGatewayEntryPointList()
		{
			m_lrgepRequestGatewayEntryPoint = new System.Collections.ArrayList();
		}
	}

	public class GenericVariable
	{
		private string m_szName;
		private string m_szValue;

		public string Name
		{
			get { return m_szName; }
			set { m_szName = value; }
		}

		public string Value
		{
			get { return m_szValue; }
			set { m_szValue = value; }
		}
	}

	public class GenericVariableList
	{
		System.Collections.ArrayList m_lgvGenericVariableList;

		public GenericVariable this[int nIndex]
		{
			get
			{
				if ((nIndex < 0) || (nIndex >= m_lgvGenericVariableList.Count))
				{
					throw (new System.Exception("Array index out of bounds"));
				}
				return (GenericVariable) m_lgvGenericVariableList[nIndex];
			}
		}

		/// <summary>
		/// Finds the first variable whose name matches ignoring case, with both names compared
		/// through ToUpper in the current culture. A null or empty name and a name with no match
		/// both return null. Because Add allows duplicates, a later variable with the same name is
		/// never returned here.
		/// </summary>
		public GenericVariable this[string szVariableName]
		{
			get
			{
				int i = 0;
				bool boFound = false;
				GenericVariable gvGenericVariable = null;

				if ((szVariableName == null) || (szVariableName == ""))
				{
					return null;
				}
				
				while ((!boFound) && (i < m_lgvGenericVariableList.Count))
				{
					if (((GenericVariable) m_lgvGenericVariableList[i]).Name.ToUpper() == szVariableName.ToUpper())
					{
						gvGenericVariable = (GenericVariable) m_lgvGenericVariableList[i];
						boFound = true;
					}
					i++;
				}
				return gvGenericVariable;
			}
		}

		public int Count
		{
			get { return m_lgvGenericVariableList.Count; }
		}

		public void Add(string szName, string szValue)
		{
			// Null or empty names are dropped without error, while duplicate names are kept.
			if (!SharedFunctions.IsStringNullOrEmpty(szName))
			{
				GenericVariable gvGenericVariable = new GenericVariable();

				gvGenericVariable.Name = szName;
				gvGenericVariable.Value = szValue;
				m_lgvGenericVariableList.Add(gvGenericVariable);
			}
		}

		public GenericVariableList()
		{
			m_lgvGenericVariableList = new System.Collections.ArrayList();
		}
	}

	/// <summary>
	/// BillingAddress is getter-only and created here, so callers set its fields in place.
	/// </summary>
	public class CustomerDetails
	{
		private BillingAddress m_adBillingAddress;
		private string m_szEmailAddress;
		private string m_szPhoneNumber;
		private string m_szCustomerIPAddress;

		public BillingAddress BillingAddress
		{
			get { return m_adBillingAddress; }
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

		public string CustomerIPAddress
		{
			get { return m_szCustomerIPAddress; }
			set { m_szCustomerIPAddress = value; }
		}

		public CustomerDetails()
		{
			m_adBillingAddress = new BillingAddress();
		}
	}

	public class BillingAddress
	{
		private string m_szAddress1;
		private string m_szAddress2;
		private string m_szAddress3;
		private string m_szAddress4;
		private string m_szCity;
		private string m_szState;
		private string m_szPostCode;
		private NullableInt32 m_nCountryCode;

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

		/// <summary>
		/// CountryCode is read-only and always present. Whether it holds a value is carried by the
		/// NullableInt32 itself.
		/// </summary>
		public BillingAddress()
		{
			m_nCountryCode = new NullableInt32();
		}
	}

	/// <summary>
	/// Month and year of a card date. ExpiryDate and StartDate share this shape but are separate
	/// types.
	/// </summary>
	abstract public class CreditCardDate
	{
		private NullableInt32 m_nMonth;
		private NullableInt32 m_nYear;

		public NullableInt32 Month
		{
			get { return m_nMonth; }
		}

		public NullableInt32 Year
		{
			get { return m_nYear; }
		}

		/// <summary>
		/// Both parts always exist and are set through the NullableInt32, never replaced.
		/// </summary>
		public CreditCardDate()
		{
			m_nMonth = new NullableInt32();
			m_nYear = new NullableInt32();
		}
	}

	public class ExpiryDate : CreditCardDate
	{
	}

	public class StartDate : CreditCardDate
	{
	}

	/// <summary>
	/// ExpiryDate and StartDate are created here and have no setters, so their parts are set
	/// through their NullableInt32 objects.
	/// </summary>
	public class CardDetails
	{
		private string m_szCardName;
		private string m_szCardNumber;
		private ExpiryDate m_edExpiryDate;
		private StartDate m_sdStartDate;
		private string m_szIssueNumber;
		private string m_szCV2;

		public string CardName
		{
			get { return m_szCardName; }
			set { m_szCardName = value; }
		}

		public string CardNumber
		{
			get { return m_szCardNumber; }
			set { m_szCardNumber = value; }
		}

		public ExpiryDate ExpiryDate
		{
			get { return m_edExpiryDate; }
		}

		public StartDate StartDate
		{
			get { return m_sdStartDate; }
		}

		public string IssueNumber
		{
			get { return m_szIssueNumber; }
			set { m_szIssueNumber = value; }
		}

		public string CV2
		{
			get { return m_szCV2; }
			set { m_szCV2 = value; }
		}

		public CardDetails()
		{
			m_edExpiryDate = new ExpiryDate();
			m_sdStartDate = new StartDate();
		}
	}

	/// <summary>
	/// Has the same members as CardDetails under a separate type.
	/// </summary>
	public class OverrideCardDetails : CardDetails
	{
	}

	public class MerchantAuthentication
	{
		private string m_szMerchantID;
		private string m_szPassword;

		public string MerchantID
		{
			get { return m_szMerchantID; }
			set { m_szMerchantID = value; }
		}

		public string Password
		{
			get { return m_szPassword; }
			set { m_szPassword = value; }
		}
	}

	/// <summary>
	/// NewTransaction is created in the constructor and has no setter, so it is set through its
	/// NullableBool object.
	/// </summary>
	public class MessageDetails
	{
		private string m_szTransactionType;
		private NullableBool m_boNewTransaction;
		private string m_szCrossReference;

		public string TransactionType
		{
			get { return m_szTransactionType; }
			set { m_szTransactionType = value; }
		}

		public NullableBool NewTransaction
		{
			get { return m_boNewTransaction; }
		}

		public string CrossReference
		{
			get { return m_szCrossReference; }
			set { m_szCrossReference = value; }
		}

		public MessageDetails()
		{
			m_boNewTransaction = new NullableBool();
		}
	}

	/// <summary>
	/// Every nested part and nullable number is created in the constructor and has no setter, so
	/// callers always fill existing objects; only OrderID and OrderDescription start null.
	/// </summary>
	public class TransactionDetails
	{
		private MessageDetails m_mdMessageDetails;
		private NullableInt32 m_nAmount;
		private NullableInt32 m_nCurrencyCode;
		private string m_szOrderID;
		private string m_szOrderDescription;
		private TransactionControl m_tcTransactionControl;
		private ThreeDSecureBrowserDetails m_tdsbdThreeDSecureBrowserDetails;

		public MessageDetails MessageDetails
		{
			get { return m_mdMessageDetails; }
		}

		public NullableInt32 Amount
		{
			get { return m_nAmount; }
		}

		public NullableInt32 CurrencyCode
		{
			get { return m_nCurrencyCode; }
		}

		public string OrderID
		{
			get { return m_szOrderID; }
			set { m_szOrderID = value; }
		}

		public string OrderDescription
		{
			get { return m_szOrderDescription; }
			set { m_szOrderDescription = value; }
		}

		public TransactionControl TransactionControl
		{
			get { return m_tcTransactionControl; }
		}

		public ThreeDSecureBrowserDetails ThreeDSecureBrowserDetails
		{
			get { return m_tdsbdThreeDSecureBrowserDetails; }
		}

		public TransactionDetails()
		{
			m_mdMessageDetails = new MessageDetails();
			m_nAmount = new NullableInt32();
			m_nCurrencyCode = new NullableInt32();
			m_tcTransactionControl = new TransactionControl();
			m_tdsbdThreeDSecureBrowserDetails = new ThreeDSecureBrowserDetails();
		}
	}

	/// <summary>
	/// Holds nothing yet. TransactionDetails creates one, so that it is never null.
	/// </summary>
	public class TransactionControl
	{
	}

	/// <summary>
	/// DeviceCategory is a NullableInt32 created in the constructor; the two header strings start
	/// null.
	/// </summary>
	public class ThreeDSecureBrowserDetails
	{
		private NullableInt32 m_nDeviceCategory;
		private string m_szAcceptHeaders;
		private string m_szUserAgent;

		public NullableInt32 DeviceCategory
		{
			get { return m_nDeviceCategory; }
		}

		public string AcceptHeaders
		{
			get { return m_szAcceptHeaders; }
			set { m_szAcceptHeaders = value; }
		}

		public string UserAgent
		{
			get { return m_szUserAgent; }
			set { m_szUserAgent = value; }
		}

		public ThreeDSecureBrowserDetails()
		{
			m_nDeviceCategory = new NullableInt32();
		}
	}
}
