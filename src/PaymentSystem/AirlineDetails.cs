/*
 * Holds airline itinerary data as a tree of plain objects. AirlineDetails owns one
 * TravelAgencyDetails, one PassengerDetails and one FlightLegs list, and TravelAgencyDetails in
 * turn owns an AgencyAddress. Each child is created in its owner's constructor and exposed through
 * a getter-only property, so the references are never null and callers fill them in place.
 * FlightLegs keeps FlightLeg objects in insertion order in an untyped ArrayList and casts them
 * back on read. No class here validates or parses the strings it stores. Numeric and date values
 * sit in nullable wrapper objects that FlightLeg creates up front.
 */
using System;
using System.Collections;
using WeltaTia.Common;
using WeltaTia.Common.SOAP;

namespace WeltaTia.PaymentSystem
{
	public class AirlineDetails
	{
		private string					m_szCarrierName;
		private string					m_szAirlinePlanNumber;
		private string					m_szAirlineInvoiceNumber;
		private TravelAgencyDetails		m_tadTravelAgencyDetails;
		private PassengerDetails		m_pdPassengerDetails;
		private FlightLegs				m_flFlightLegs;


		public string CarrierName
		{
			get { return m_szCarrierName; }
			set { m_szCarrierName = value; }
		}

		public string AirlinePlanNumber
		{
			get { return m_szAirlinePlanNumber; }
			set { m_szAirlinePlanNumber = value; }
		}

		public string AirlineInvoiceNumber
		{
			get { return m_szAirlineInvoiceNumber; }
			set { m_szAirlineInvoiceNumber = value; }
		}

		public TravelAgencyDetails TravelAgencyDetails
		{
			get { return m_tadTravelAgencyDetails; }
		}

		public PassengerDetails PassengerDetails
		{
			get { return m_pdPassengerDetails; }
		}

		public FlightLegs FlightLegs
		{
			get { return m_flFlightLegs; }
		}

		/// <summary>
		/// Builds all three child objects eagerly, so callers can write
		/// details.PassengerDetails.TicketNumber = ... without a null check; the carrier, plan and
		/// invoice strings stay null until set.
		/// </summary>
		public AirlineDetails()
		{
			m_tadTravelAgencyDetails = new TravelAgencyDetails();
			m_pdPassengerDetails = new PassengerDetails();
			m_flFlightLegs = new FlightLegs();
		}
	}

	/// <summary>
	/// The address is created in the constructor and has no setter, so it is never null; the agency
	/// name and code stay null until assigned.
	/// </summary>
	public class TravelAgencyDetails
	{
		private string						m_szAgencyName;
		private string						m_szAgencyCode;
		private AgencyAddress				m_aaAgencyAddress;


		public string AgencyName
		{
			get { return m_szAgencyName; }
			set { m_szAgencyName = value; }
		}

		public string AgencyCode
		{
			get { return m_szAgencyCode; }
			set { m_szAgencyCode = value; }
		}

		public AgencyAddress AgencyAddress
		{
			get { return m_aaAgencyAddress; }
		}

		public TravelAgencyDetails()
		{
			m_aaAgencyAddress = new AgencyAddress();
		}
	}

	/// <summary>
	/// Adds nothing to AddressDetails; the separate type only gives the agency address its own
	/// name.
	/// </summary>
	public class AgencyAddress : AddressDetails
	{
		public AgencyAddress()
		{
		}
	}

	public class PassengerDetails
	{
		private string				m_szTicketNumber;
		private string				m_szPassengerName;
		private string				m_szPassengerReference;


		public string TicketNumber
		{
			get { return m_szTicketNumber; }
			set { m_szTicketNumber = value; }
		}

		public string PassengerName
		{
			get { return m_szPassengerName; }
			set { m_szPassengerName = value; }
		}

		public string PassengerReference
		{
			get { return m_szPassengerReference; }
			set { m_szPassengerReference = value; }
		}

		public PassengerDetails()
		{

		}
	}

	public class FlightLegs
	{
		/// <summary>
		/// Holds FlightLeg objects in the order they were added; the list is untyped, so the
		/// indexer casts each entry back to FlightLeg.
		/// </summary>
		private ArrayList		m_lflFlightLegList;


		public FlightLeg this[int nIndex]
		{
			get
			{
				// Any index outside 0 to Count-1 throws a plain Exception rather than returning
				// null; for example, with two legs added, both -1 and 2 throw.
				if(nIndex < 0 || nIndex >= m_lflFlightLegList.Count)
					throw new System.Exception("Array index out of bounds");

				return (FlightLeg)m_lflFlightLegList[nIndex];
			}
		}

		public int Count
		{
			get { return m_lflFlightLegList.Count; }
		}

		public void Add(FlightLeg flFlightLeg)
		{
			// A null leg is dropped without error, so Count only counts real legs; the same
			// instance can still be added more than once.
			if(flFlightLeg == null)
				return;

			m_lflFlightLegList.Add(flFlightLeg);
		}

		public FlightLegs()
		{
			m_lflFlightLegList = new ArrayList();
		}
	}

	public class FlightLeg
	{
		/// <summary>
		/// LegNumber, DepartureTaxAmount and TravelDate have no setters. The constructor creates
		/// their wrapper objects, so each getter returns the same non-null instance, and any value
		/// must be set through that instance.
		/// </summary>
		private NullableInt32		m_nLegNumber;
		private string				m_szDepartureAirportCode;
		private string				m_szArrivalAirportCode;
		private string				m_szStopOverCode;
		private string				m_szTravelClass;
		private string				m_szCarrierCode;
		private NullableUInt64		m_nDepartureTaxAmount;
		private NullableDateTime	m_dtTravelDate;
		private string				m_szFareBasisCode;
		private string				m_szFlightNumber;

		public NullableInt32 LegNumber
		{
			get { return m_nLegNumber; }
		}

		public string DepartureAirportCode
		{
			get { return m_szDepartureAirportCode; }
			set { m_szDepartureAirportCode = value; }
		}

		public string ArrivalAirportCode
		{
			get { return m_szArrivalAirportCode; }
			set { m_szArrivalAirportCode = value; }
		}

		public string StopOverCode
		{
			get { return m_szStopOverCode; }
			set { m_szStopOverCode = value; }
		}

		public string TravelClass
		{
			get { return m_szTravelClass; }
			set { m_szTravelClass = value; }
		}

		public string CarrierCode
		{
			get { return m_szCarrierCode; }
			set { m_szCarrierCode = value; }
		}

		public NullableUInt64 DepartureTaxAmount
		{
			get { return m_nDepartureTaxAmount; }
		}

		public NullableDateTime TravelDate
		{
			get { return m_dtTravelDate; }
		}

		public string FareBasisCode
		{
			get { return m_szFareBasisCode; }
			set { m_szFareBasisCode = value; }
		}

		public string FlightNumber
		{
			get { return m_szFlightNumber; }
			set { m_szFlightNumber = value; }
		}

		public FlightLeg()
		{
			m_nLegNumber = new NullableInt32();
			m_nDepartureTaxAmount = new NullableUInt64();
			m_dtTravelDate = new NullableDateTime();
		}
	}
}
