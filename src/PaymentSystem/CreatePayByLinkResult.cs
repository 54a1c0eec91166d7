/*
 * Wraps a gateway status code, message and error list as a pay-by-link result. The copy
 * constructor reads those three values from any GatewayOutput and hands them to the base
 * Initialise; the public constructor leaves the flag false.
 */
using WeltaTia.Common;
using WeltaTia.Common.SOAP;

namespace WeltaTia.PaymentSystem
{
	public class CreatePayByLinkResult : GatewayOutput
	{
		private bool					m_boInitialised;

		internal void Initialise(int nStatusCode, string szMessage, StringList lszErrorMessages)
		{
			base.Initialise(nStatusCode, szMessage, lszErrorMessages);

			m_boInitialised = true;
		}

		internal CreatePayByLinkResult(GatewayOutput goGatewayOutput)
		{
			Initialise(goGatewayOutput.StatusCode, goGatewayOutput.Message, goGatewayOutput.ErrorMessages);
		}

		internal CreatePayByLinkResult(int nStatusCode, string szMessage, StringList lszErrorMessages)
		{
			Initialise(nStatusCode, szMessage, lszErrorMessages);
		}

		public CreatePayByLinkResult()
		{
			m_boInitialised = false;
		}
	}
}
