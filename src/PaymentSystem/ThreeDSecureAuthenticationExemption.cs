/*
 * Carries three exemption strings, giving the type, reason and indicator of an authentication
 * exemption. The values are stored exactly as set, with no check against allowed values, and each
 * starts null.
 */
using WeltaTia.Common;
using WeltaTia.Common.SOAP;

namespace WeltaTia.PaymentSystem
{
	public class ThreeDSecureAuthenticationExemption
	{
		private string					m_szExemptionType;
		private string					m_szExemptionReason;
		private string					m_szExemptionIndicator;

		public string ExemptionType
		{
			get { return m_szExemptionType; }
			set { m_szExemptionType = value; }
		}

		public string ExemptionReason
		{
			get { return m_szExemptionReason; }
			set { m_szExemptionReason = value; }
		}

		public string ExemptionIndicator
		{
			get { return m_szExemptionIndicator; }
			set { m_szExemptionIndicator = value; }
		}

		public ThreeDSecureAuthenticationExemption()
		{

		}
	}
}
