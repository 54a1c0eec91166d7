/*
 * Input for ThreeDSecureEnvironment: a cross reference and a method data string. Each is sent only
 * when not null or empty, and both are null until set.
 */
using WeltaTia.Common;
using WeltaTia.Common.SOAP;

namespace WeltaTia.PaymentSystem
{
	public class ThreeDSecureEnvironmentData
	{
		private string					m_szCrossReference;
		private string					m_szMethodData;

		public string CrossReference
		{
			get { return m_szCrossReference; }
			set { m_szCrossReference = value; }
		}

		public string MethodData
		{
			get { return m_szMethodData; }
			set { m_szMethodData = value; }
		}

		public ThreeDSecureEnvironmentData()
		{
		}
	}
}
