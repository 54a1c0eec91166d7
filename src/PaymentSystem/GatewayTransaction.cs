using WeltaTia.Common;
using WeltaTia.Common.SOAP;

namespace WeltaTia.PaymentSystem
{
	/// <summary>
	/// Orders the request entry points by ascending Metric.
	/// </summary>
	internal class GatewayEntryPointComparer : System.Collections.IComparer
	{
		public int Compare(object x, object y)
		{
			return ((GatewayEntryPoint) x).Metric.CompareTo(((GatewayEntryPoint) y).Metric);
		}
	}

	/// <summary>
	/// The base of the gateway's transactions: it adds the merchant's authentication to the
	/// request, sends it to the entry points in order of metric and reads the reply's result.
	/// </summary>
	public abstract class GatewayTransaction
	{
		private MerchantAuthentication m_maMerchantAuthentication;
		private RequestGatewayEntryPointList m_lrgepRequestGatewayEntryPoints;
		private NullableInt32 m_nTimeout;
		private System.Exception m_eLastException;

		public MerchantAuthentication MerchantAuthentication
		{
			get { return m_maMerchantAuthentication; }
		}

		public RequestGatewayEntryPointList RequestGatewayEntryPoints
		{
			get { return m_lrgepRequestGatewayEntryPoints; }
		}

		/// <summary>
		/// In milliseconds. Unset, the request's default applies.
		/// </summary>
		public NullableInt32 Timeout
		{
			get { return m_nTimeout; }
		}

		public System.Exception LastException
		{
			get { return m_eLastException; }
		}

		/// <summary>
		/// Returns true once an entry point replies with an integer StatusCode. Otherwise both
		/// outputs are null and LastException tells why.
		/// </summary>
		internal bool ProcessTransaction(SOAP soSOAP, string szMessageXMLPath, string szGatewayOutputXMLPath, string szTransactionOutputXMLPath, out GatewayOutput goGatewayOutput, out GatewayEntryPointList lgepGatewayEntryPoints)
		{
			bool boTransactionSubmitted = false;
			RequestGatewayEntryPoint rgepRequestGatewayEntryPoint;
			XmlTag xtTag = null;
			StringList lszErrorMessages = null;
			string szValue;
			int nStatusCode = 0;
			int nMetric;
			int i;
			int nAttempt;

			goGatewayOutput = null;
			lgepGatewayEntryPoints = null;
			m_eLastException = null;

			if (!SharedFunctions.IsStringNullOrEmpty(m_maMerchantAuthentication.MerchantID))
			{
				soSOAP.AddParamAttribute(szMessageXMLPath + ".MerchantAuthentication", "MerchantID", m_maMerchantAuthentication.MerchantID);
			}
			if (!SharedFunctions.IsStringNullOrEmpty(m_maMerchantAuthentication.Password))
			{
				soSOAP.AddParamAttribute(szMessageXMLPath + ".MerchantAuthentication", "Password", m_maMerchantAuthentication.Password);
			}
			if (m_nTimeout.HasValue)
			{
				soSOAP.Timeout = m_nTimeout;
			}

			m_lrgepRequestGatewayEntryPoints.Sort(new GatewayEntryPointComparer());
			for (i = 0; (i < m_lrgepRequestGatewayEntryPoints.Count) && !boTransactionSubmitted; i++)
			{
				rgepRequestGatewayEntryPoint = m_lrgepRequestGatewayEntryPoints[i];
				soSOAP.URL = rgepRequestGatewayEntryPoint.EntryPointURL;
				for (nAttempt = 0; (nAttempt < rgepRequestGatewayEntryPoint.RetryAttempts) && !boTransactionSubmitted; nAttempt++)
				{
					if (soSOAP.SendRequest())
					{
						xtTag = soSOAP.XmlTag;
						boTransactionSubmitted = ((xtTag != null) && xtTag.GetIntegerValue(szGatewayOutputXMLPath + ".StatusCode", out nStatusCode));
					}
				}
			}

			if (!boTransactionSubmitted)
			{
				m_eLastException = soSOAP.LastException;
				if (m_eLastException == null)
				{
					m_eLastException = new System.Exception("No gateway entry point replied with a status code");
				}
				return false;
			}

			// The lists are made only when the reply holds at least one item.
			for (i = 0; xtTag.GetStringValue(szGatewayOutputXMLPath + ".ErrorMessages.MessageDetail[" + i + "].Detail", out szValue); i++)
			{
				if (lszErrorMessages == null)
				{
					lszErrorMessages = new StringList();
				}
				lszErrorMessages.Add(szValue);
			}
			xtTag.GetStringValue(szGatewayOutputXMLPath + ".Message", out szValue);
			goGatewayOutput = new GatewayOutput();
			goGatewayOutput.Initialise(nStatusCode, szValue, lszErrorMessages);

			for (i = 0; xtTag.GetStringValue(szTransactionOutputXMLPath + ".GatewayEntryPoints.GatewayEntryPoint[" + i + "].EntryPointURL", out szValue); i++)
			{
				if (lgepGatewayEntryPoints == null)
				{
					lgepGatewayEntryPoints = new GatewayEntryPointList();
				}
				xtTag.GetIntegerValue(szTransactionOutputXMLPath + ".GatewayEntryPoints.GatewayEntryPoint[" + i + "].Metric", out nMetric);
				lgepGatewayEntryPoints.Add(szValue, nMetric);
			}
			return true;
		}

		public GatewayTransaction()
		{
			m_maMerchantAuthentication = new MerchantAuthentication();
			m_lrgepRequestGatewayEntryPoints = new RequestGatewayEntryPointList();
			m_nTimeout = new NullableInt32();
		}
	}
}
