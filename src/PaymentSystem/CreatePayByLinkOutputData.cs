/*
 * Holds the payment link identifier and custom variables returned for a pay-by-link request,
 * guarded by an initialised flag. The internal constructor fills everything at once. An instance
 * made with the public constructor throws from both getters until Initialise runs.
 */
using System;
using WeltaTia.Common;
using WeltaTia.Common.SOAP;

namespace WeltaTia.PaymentSystem
{
	public class CreatePayByLinkOutputData : BaseOutputData
	{
		private string					m_szPaymentLinkUID;
		private CustomVariables			m_cvCustomVariables;
		private bool					m_boInitialised;

		public string PaymentLinkUID
		{
			get
			{
				if(m_boInitialised == false)
					throw new System.Exception("Class not initialised");

				return m_szPaymentLinkUID;
			}
		}

		public CustomVariables CustomVariables
		{
			get
			{
				if(m_boInitialised == false)
					throw new System.Exception("Class not initialised");

				return m_cvCustomVariables;
			}
		}

		internal void Initialise(string szPaymentLinkUID, CustomVariables cvCustomVariables, GatewayEntryPointList lgepGatewayEntryPoints)
		{
			// The entry point list goes to the base class first. The flag is set only after both
			// fields are stored, so the getters never see a half-filled object.
			Initialise(lgepGatewayEntryPoints);

			m_szPaymentLinkUID = szPaymentLinkUID;
			m_cvCustomVariables = cvCustomVariables;

			m_boInitialised = true;
		}

		internal CreatePayByLinkOutputData(string szPaymentLinkUID, CustomVariables cvCustomVariables, GatewayEntryPointList lgepGatewayEntryPoints)
		{
			Initialise(szPaymentLinkUID, cvCustomVariables, lgepGatewayEntryPoints);
		}

		public CreatePayByLinkOutputData()
		{
			m_boInitialised = false;
		}
	}
}
