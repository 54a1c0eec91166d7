using WeltaTia.Common;

namespace WeltaTia.PaymentSystem
{
	/// <summary>
	/// The status, message and error messages of a gateway reply. The getters throw until
	/// Initialise has run. ErrorMessages is null when the reply carries none.
	/// </summary>
	public class GatewayOutput
	{
		private int m_nStatusCode;
		private string m_szMessage;
		private StringList m_lszErrorMessages;
		private bool m_boInitialised;

		public int StatusCode
		{
			get
			{
				if (!m_boInitialised)
				{
					throw (new System.Exception("Class not initialised"));
				}
				return m_nStatusCode;
			}
		}

		public string Message
		{
			get
			{
				if (!m_boInitialised)
				{
					throw (new System.Exception("Class not initialised"));
				}
				return m_szMessage;
			}
		}

		public StringList ErrorMessages
		{
			get
			{
				if (!m_boInitialised)
				{
					throw (new System.Exception("Class not initialised"));
				}
				return m_lszErrorMessages;
			}
		}

		internal void Initialise(int nStatusCode, string szMessage, StringList lszErrorMessages)
		{
			m_nStatusCode = nStatusCode;
			m_szMessage = szMessage;
			m_lszErrorMessages = lszErrorMessages;

			m_boInitialised = true;
		}

		public GatewayOutput()
		{
			m_boInitialised = false;
		}
	}

	/// <summary>
	/// Adds the payment message's authorisation flag, unset when the reply does not say, and the
	/// previous transaction's result, null when there is none.
	/// </summary>
	public class PaymentMessageGatewayOutput : GatewayOutput
	{
		private NullableBool m_boAuthorisationAttempted;
		private PreviousTransactionResult m_ptrPreviousTransactionResult;
		private bool m_boInitialised;

		public NullableBool AuthorisationAttempted
		{
			get
			{
				if (!m_boInitialised)
				{
					throw (new System.Exception("Class not initialised"));
				}
				return m_boAuthorisationAttempted;
			}
		}

		public PreviousTransactionResult PreviousTransactionResult
		{
			get
			{
				if (!m_boInitialised)
				{
					throw (new System.Exception("Class not initialised"));
				}
				return m_ptrPreviousTransactionResult;
			}
		}

		internal void Initialise(int nStatusCode, string szMessage, NullableBool boAuthorisationAttempted, PreviousTransactionResult ptrPreviousTransactionResult, StringList lszErrorMessages)
		{
			base.Initialise(nStatusCode, szMessage, lszErrorMessages);
			m_boAuthorisationAttempted = boAuthorisationAttempted;
			m_ptrPreviousTransactionResult = ptrPreviousTransactionResult;

			m_boInitialised = true;
		}

		public PaymentMessageGatewayOutput()
		{
			m_boInitialised = false;
		}
	}

	/// <summary>
	/// The gateway's earlier answer to a transaction that was sent again.
	/// </summary>
	public class PreviousTransactionResult
	{
		private int m_nStatusCode;
		private string m_szMessage;
		private bool m_boInitialised;

		public int StatusCode
		{
			get
			{
				if (!m_boInitialised)
				{
					throw (new System.Exception("Class not initialised"));
				}
				return m_nStatusCode;
			}
		}

		public string Message
		{
			get
			{
				if (!m_boInitialised)
				{
					throw (new System.Exception("Class not initialised"));
				}
				return m_szMessage;
			}
		}

		internal void Initialise(int nStatusCode, string szMessage)
		{
			m_nStatusCode = nStatusCode;
			m_szMessage = szMessage;

			m_boInitialised = true;
		}

		internal PreviousTransactionResult(int nStatusCode, string szMessage)
		{
			Initialise(nStatusCode, szMessage);
		}
	}
}
