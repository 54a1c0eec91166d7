/*
 * Carries the name of an alternative payment method plus an ordered list of name/value Field pairs
 * for that method. MethodSpecificFields owns the list, builds each Field itself in Add, and offers
 * lookup either by position or by name, ignoring case.
 */
using System;
using System.Collections;
using WeltaTia.Common;
using WeltaTia.Common.SOAP;

namespace WeltaTia.PaymentSystem
{
	public class AlternatePaymentData
	{
		private string					m_szMethod;
		private MethodSpecificFields	m_msfMethodSpecificFields;


		public string Method
		{
			get { return m_szMethod; }
			set { m_szMethod = value; }
		}

		/// <summary>
		/// There is no setter; the list is created in the constructor, so it is never null and
		/// callers add entries through it.
		/// </summary>
		public MethodSpecificFields MethodSpecificFields
		{
			get { return m_msfMethodSpecificFields; }
		}

		public AlternatePaymentData()
		{
			m_msfMethodSpecificFields = new MethodSpecificFields();
		}
	}

	public class Field
	{
		private string					m_szName;
		private string					m_szValue;

		public string Name
		{
			get { return m_szName; }
			set { m_szName = value; }
		}

		public string Value
		{
			get { return m_szValue; }
			set { m_szValue = value; }
		}

        public Field()
		{
		}
	}

	public class MethodSpecificFields
	{
		private ArrayList		m_lfFieldList;

		public Field this[int nIndex]
		{
			get 
			{
				// Indices outside 0 to Count-1 throw a plain Exception instead of returning null.
				if(nIndex < 0 || nIndex >= m_lfFieldList.Count)
					throw new Exception("Array index out of bounds");

				return (Field)m_lfFieldList[nIndex];
			}
		}

		public Field this[string szFieldName]
		{
			get 
			{
				int						i;
				bool					boFound;
				Field					fReturnValue;

				// A null or empty name returns null without scanning. Otherwise both names are
				// upper-cased and the scan stops at the first match; with "Ref" and "REF" both
				// added, a lookup of "ref" returns "Ref". No match returns null.
				if(szFieldName == null || szFieldName == "")
					return null;

				i = 0;
				boFound = false;
				fReturnValue = null;
				while(boFound == false && i < m_lfFieldList.Count)
				{
					if(((Field)m_lfFieldList[i]).Name.ToUpper() == szFieldName.ToUpper())
					{
						fReturnValue = (Field)m_lfFieldList[i];
						boFound = true;
					}

					++i;
				}

				return fReturnValue;
			}
		}

		public int Count
		{
			get {return m_lfFieldList.Count;}
		}

		public MethodSpecificFields()
		{
			m_lfFieldList = new ArrayList();
		}

		public void Add(string szName, string szValue)
		{
			// Names that IsStringNullOrEmpty rejects are skipped silently. Duplicate names are not
			// checked, and a null value is stored as is.
			if(WeltaTia.Common.SharedFunctions.IsStringNullOrEmpty(szName) == true)
				return;

			Field fField = new Field();
			fField.Name = szName;
			fField.Value = szValue;

			m_lfFieldList.Add(fField);
		}
	}
}
