/*
 * Keeps an ordered list of name/value Variable pairs. Add builds each Variable itself, and the two
 * indexers fetch an entry either by position or by name, ignoring case.
 */
using System;
using System.Collections;
using WeltaTia.Common;
using WeltaTia.Common.SOAP;

namespace WeltaTia.PaymentSystem
{
	public class Variable
	{
		private string m_szName;
		private string m_szValue;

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

        public Variable()
		{
		}
	}

	public class CustomVariables
	{
		private ArrayList	m_lvVariableList;

		public Variable this[int nIndex]
		{
			get 
			{
				// An index outside 0 to Count-1 throws a plain Exception.
				if(nIndex < 0 || nIndex >= m_lvVariableList.Count)
					throw new Exception("Array index out of bounds");

				return (Variable)m_lvVariableList[nIndex];
			}
		}

		public Variable this[string szVariableName]
		{
			get 
			{
				int						i;
				bool					boFound;
				Variable				vReturnValue;

				// Null or empty names return null at once. Otherwise the loop upper-cases both
				// sides and stops at the first hit, so after adding "Colour" and then "COLOUR", a
				// lookup of "colour" returns the first. No match yields null.
				if(szVariableName == null || szVariableName == "")
					return null;

				i = 0;
				boFound = false;
				vReturnValue = null;
				while(boFound == false && i < m_lvVariableList.Count)
				{
					if(((Variable)m_lvVariableList[i]).Name.ToUpper() == szVariableName.ToUpper())
					{
						vReturnValue = (Variable)m_lvVariableList[i];
						boFound = true;
					}

					++i;
				}

				return vReturnValue;
			}
		}

		public int Count
		{
			get {return m_lvVariableList.Count;}
		}

		public CustomVariables()
		{
			m_lvVariableList = new ArrayList();
		}

		public void Add(string szName, string szValue)
		{
			// Empty names are dropped without error. Repeated names are kept, but only the
			// earliest one can be reached by name.
			if(WeltaTia.Common.SharedFunctions.IsStringNullOrEmpty(szName) == true)
				return;

			Variable vVariable = new Variable();
			vVariable.Name = szName;
			vVariable.Value = szValue;

			m_lvVariableList.Add(vVariable);
		}
	}
}
