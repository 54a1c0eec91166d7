/*
 * Wraps the status code, message, authorisation-attempted flag, previous transaction result and
 * error list from a payment message reply. The copy constructor reads those five values from a
 * PaymentMessageGatewayOutput and passes them to the base Initialise; ThreeDSecureEnvironment
 * builds the result this way after a successful call. The public constructor only clears the
 * initialised flag.
 */
using WeltaTia.Common;
using WeltaTia.Common.SOAP;

namespace WeltaTia.PaymentSystem
{
	public class ThreeDSecureEnvironmentResult : PaymentMessageGatewayOutput
	{
		private bool					m_boInitialised;

		internal void Initialise(int nStatusCode, string szMessage, NullableBool boAuthorisationAttempted, PreviousTransactionResult ptrPreviousTransactionResult, StringList lszErrorMessages)
		{
			base.Initialise(nStatusCode, szMessage, boAuthorisationAttempted, ptrPreviousTransactionResult, lszErrorMessages);

			m_boInitialised = true;
		}

		internal ThreeDSecureEnvironmentResult(PaymentMessageGatewayOutput pmgoPaymentMessageGatewayOutput)
		{
			Initialise(pmgoPaymentMessageGatewayOutput.StatusCode, pmgoPaymentMessageGatewayOutput.Message, pmgoPaymentMessageGatewayOutput.AuthorisationAttempted, pmgoPaymentMessageGatewayOutput.PreviousTransactionResult, pmgoPaymentMessageGatewayOutput.ErrorMessages);
		}

		internal ThreeDSecureEnvironmentResult(int nStatusCode, string szMessage, NullableBool boAuthorisationAttempted, PreviousTransactionResult ptrPreviousTransactionResult, StringList lszErrorMessages)
		{
			Initialise(nStatusCode, szMessage, boAuthorisationAttempted, ptrPreviousTransactionResult, lszErrorMessages);
		}

		public ThreeDSecureEnvironmentResult()
		{
			m_boInitialised = false;
		}
	}
}
