/*
 * Sends a ThreeDSecureEnvironment request through the gateway base class and turns the reply into
 * result and output objects. Callers fill ThreeDSecureEnvironmentData, call ProcessTransaction,
 * and then read ThreeDSecureEnvironmentResult and TransactionOutputData. Both of these are set
 * only when that call returns true.
 */
using WeltaTia.Common;
using WeltaTia.Common.SOAP;

namespace WeltaTia.PaymentSystem
{
	public class ThreeDSecureEnvironment : GatewayTransaction
	{
		private ThreeDSecureEnvironmentData				m_tdsedThreeDSecureEnvironmentData;
		private ThreeDSecureEnvironmentResult			m_tdserThreeDSecureEnvironmentResult;
		private TransactionOutputData					m_todTransactionOutputData;

		public ThreeDSecureEnvironmentData ThreeDSecureEnvironmentData
		{
			get {return m_tdsedThreeDSecureEnvironmentData;}
		}

		public ThreeDSecureEnvironmentResult ThreeDSecureEnvironmentResult
		{
			get {return m_tdserThreeDSecureEnvironmentResult;}
		}

		public TransactionOutputData TransactionOutputData
		{
			get {return m_todTransactionOutputData;}
		}

		public bool ProcessTransaction()
		{
			bool boReturnValue;
			GatewayOutput goGatewayOutput;
			GatewayEntryPointList gelGatewayEntryPoints;
			SOAP soSOAP;
			PaymentMessageGatewayOutput pmgoPaymentMessageGatewayOutput;

			// Clears the results of any earlier call first, so a failed call leaves both null
			// instead of showing stale data.
			m_todTransactionOutputData = null;
			m_tdserThreeDSecureEnvironmentResult = null;

			// Names the SOAP method and its namespace. The tag paths added below and the names
			// passed to the base call must match this request's shape.
			soSOAP = new SOAP("ThreeDSecureEnvironment", "https://www.weltatia.net/");

			if(m_tdsedThreeDSecureEnvironmentData != null)
			{
				// Empty values are left out. CrossReference becomes an attribute on the data
				// element, and MethodData becomes a child element.
				if(WeltaTia.Common.SharedFunctions.IsStringNullOrEmpty(m_tdsedThreeDSecureEnvironmentData.CrossReference) == false)
					soSOAP.AddParamAttribute("ThreeDSecureMessage.ThreeDSecureEnvironmentData", "CrossReference", m_tdsedThreeDSecureEnvironmentData.CrossReference);

				if(WeltaTia.Common.SharedFunctions.IsStringNullOrEmpty(m_tdsedThreeDSecureEnvironmentData.MethodData) == false)
					soSOAP.AddParam("ThreeDSecureMessage.ThreeDSecureEnvironmentData.MethodData", m_tdsedThreeDSecureEnvironmentData.MethodData);
			}

			// The base call sends the request and returns the status and entry points through out
			// parameters; they are parsed into results only when it returns true.
			boReturnValue = ProcessTransaction(soSOAP, "ThreeDSecureMessage", "ThreeDSecureEnvironmentResult", "TransactionOutputData", out goGatewayOutput, out gelGatewayEntryPoints);

			if(boReturnValue == true)
			{
				pmgoPaymentMessageGatewayOutput = SharedFunctions.GetPaymentMessageGatewayOutput(soSOAP.XmlTag, "ThreeDSecureEnvironmentResult", goGatewayOutput);
				m_tdserThreeDSecureEnvironmentResult = new ThreeDSecureEnvironmentResult(pmgoPaymentMessageGatewayOutput);
				m_todTransactionOutputData = SharedFunctions.GetTransactionOutputData(soSOAP.XmlTag, gelGatewayEntryPoints);
			}

			return boReturnValue;
		}

		public ThreeDSecureEnvironment()
		{
			m_tdsedThreeDSecureEnvironmentData = new ThreeDSecureEnvironmentData();
		}
	}
}
