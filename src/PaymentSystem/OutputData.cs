/*
 * Holds the data that a gateway reply returns besides its status. BaseOutputData keeps the
 * returned entry point list, and TransactionOutputData adds the cross reference. Each class guards
 * its getters with its own initialised flag, which only its Initialise sets.
 * TransactionOutputData's constructor runs both Initialise methods, so a constructed instance
 * never throws from its getters.
 */
using WeltaTia.Common;

namespace WeltaTia.PaymentSystem
{
	/// <summary>
	/// The entry points that the gateway lists in its reply, null when it lists none. The getter
	/// throws until Initialise has run.
	/// </summary>
	public class BaseOutputData
	{
		private GatewayEntryPointList m_lgepGatewayEntryPoints;
		private bool m_boInitialised;

		public GatewayEntryPointList GatewayEntryPoints
		{
			get
			{
				if (!m_boInitialised)
				{
					throw (new System.Exception("Class not initialised"));
				}
				return m_lgepGatewayEntryPoints;
			}
		}

		internal void Initialise(GatewayEntryPointList lgepGatewayEntryPoints)
		{
			m_lgepGatewayEntryPoints = lgepGatewayEntryPoints;

			m_boInitialised = true;
		}

		public BaseOutputData()
		{
			m_boInitialised = false;
		}
	}

	/// <summary>
	/// The cross reference that the gateway gives the transaction, null when it gives none.
	/// </summary>
	public class TransactionOutputData : BaseOutputData
	{
		private string m_szCrossReference;
		/// <summary>
		/// This flag belongs to the derived class. The base class's flag is private, so each level
		/// tracks its own Initialise.
		/// </summary>
		private bool m_boInitialised;

		public string CrossReference
		{
			get
			{
				if (!m_boInitialised)
				{
					throw (new System.Exception("Class not initialised"));
				}
				return m_szCrossReference;
			}
		}

		internal void Initialise(string szCrossReference, GatewayEntryPointList lgepGatewayEntryPoints)
		{
			// Without this call the base flag stays false and GatewayEntryPoints throws, even
			// though CrossReference works.
			Initialise(lgepGatewayEntryPoints);
			m_szCrossReference = szCrossReference;

			m_boInitialised = true;
		}

		internal TransactionOutputData(string szCrossReference, GatewayEntryPointList lgepGatewayEntryPoints)
		{
			Initialise(szCrossReference, lgepGatewayEntryPoints);
		}
	}

	public class GatewayEntryPointList
	{
		System.Collections.ArrayList m_lgepGatewayEntryPoint;

		public GatewayEntryPoint this[int nIndex]
		{
			get
			{
				// Out-of-range indexes throw a plain System.Exception with this message. For
				// example, index 1 on a one-item list throws it.
				if ((nIndex < 0) || (nIndex >= m_lgepGatewayEntryPoint.Count))
				{
					throw (new System.Exception("Array index out of bounds"));
				}
				return (GatewayEntryPoint) m_lgepGatewayEntryPoint[nIndex];
			}
		}

		public int Count
		{
			get { return m_lgepGatewayEntryPoint.Count; }
		}

		/// <summary>
		/// Items keep the order they are added, with no sorting and no duplicate check.
		/// GatewayTransaction adds them in the reply's index order, 0, 1, 2, and so on.
		/// </summary>
		public void Add(string szEntryPointURL, int nMetric)
		{
			m_lgepGatewayEntryPoint.Add(new GatewayEntryPoint(szEntryPointURL, nMetric));
		}

		public GatewayEntryPointList()
		{
			m_lgepGatewayEntryPoint = new System.Collections.ArrayList();
		}
	}
}
