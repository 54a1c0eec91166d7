/*
 * Describes an order as a sales tax amount and description plus an ordered list of LineItem
 * entries. LineItemDetails creates its tax wrapper and item list up front. LineItems keeps items
 * in insertion order in an untyped ArrayList, and each LineItem creates its own quantity and
 * amount wrappers.
 */
using System;
using System.Collections;
using WeltaTia.Common;
using WeltaTia.Common.SOAP;

namespace WeltaTia.PaymentSystem
{
	public class LineItemDetails
	{
		private NullableUInt64			m_nSalesTaxAmount;
		private string					m_szSalesTaxDescription;
		private LineItems				m_liLineItems;

		/// <summary>
		/// There is no setter; the tax wrapper made in the constructor is returned every time, so
		/// the value is set through it.
		/// </summary>
		public NullableUInt64 SalesTaxAmount
		{
			get {return m_nSalesTaxAmount;}
		}

		public string SalesTaxDescription
		{
			get {return m_szSalesTaxDescription;}
			set {m_szSalesTaxDescription = value;}
		}

		public LineItems LineItems
		{
			get {return m_liLineItems;}
		}

		public LineItemDetails()
		{
			m_nSalesTaxAmount = new NullableUInt64();
			m_liLineItems = new LineItems();
		}
	}

	public class LineItems
	{
		private ArrayList		m_lliLineItemList;

		public LineItem this[int nIndex]
		{
			get
			{
				// Indices outside 0 to Count-1 throw a plain Exception.
				if(nIndex < 0 || nIndex >= m_lliLineItemList.Count)
					throw new System.Exception("Array index out of bounds");

				return (LineItem)m_lliLineItemList[nIndex];
			}
		}

		public int Count
		{
			get { return m_lliLineItemList.Count; }
		}

		public void Add(LineItem liLineItem)
		{
			// Null items are ignored, so Count reflects only the items actually added.
			if(liLineItem == null)
				return;

			m_lliLineItemList.Add(liLineItem);
		}

		public LineItems()
		{
			m_lliLineItemList = new ArrayList();
		}
	}

	public class LineItem
	{
		private NullableInt32		m_nQuantity;
		private NullableUInt64		m_nAmount;
		private string				m_szDescrption;

		/// <summary>
		/// Quantity and Amount have no setters; both return the wrapper created in the constructor.
		/// </summary>
		public NullableInt32 Quantity
		{
			get { return m_nQuantity; }
		}

		public NullableUInt64 Amount
		{
			get { return m_nAmount; }
		}

		public string Descrption
		{
			get { return m_szDescrption; }
			set { m_szDescrption = value; }
		}

		public LineItem()
		{
			m_nQuantity = new NullableInt32();
			m_nAmount = new NullableUInt64();
		}
	}
}
