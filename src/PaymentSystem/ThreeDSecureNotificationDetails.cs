/*
 * Holds two notification URLs as plain strings, one for the fingerprint step and one for the
 * challenge step. Nothing checks that they are well-formed URLs, and both start null.
 */
using WeltaTia.Common;
using WeltaTia.Common.SOAP;

namespace WeltaTia.PaymentSystem
{
	public class ThreeDSecureNotificationDetails
	{
		private string					m_szFingerprintNotificationURL;
		private string					m_szChallengeNotificationURL;

		public string FingerprintNotificationURL
		{
			get { return m_szFingerprintNotificationURL; }
			set { m_szFingerprintNotificationURL = value; }
		}

		public string ChallengeNotificationURL
		{
			get { return m_szChallengeNotificationURL; }
			set { m_szChallengeNotificationURL = value; }
		}

		public ThreeDSecureNotificationDetails()
		{

		}
	}
}
