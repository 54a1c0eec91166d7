using System.Collections;

namespace WeltaTia.Common
{
	/// <summary>
	/// A list of strings, kept in the order they are added.
	/// </summary>
	public class StringList
	{
		private ArrayList m_lszStringList;

		public string this[int nIndex]
		{
			get
			{
				if ((nIndex < 0) || (nIndex >= m_lszStringList.Count))
				{
					throw (new System.Exception("Array index out of bounds"));
				}
				return (string) m_lszStringList[nIndex];
			}
		}

		public int Count
		{
			get { return m_lszStringList.Count; }
		}

		public void Add(string szString)
		{
			m_lszStringList.Add(szString);
		}

		public StringList()
		{
			m_lszStringList = new ArrayList();
		}
	}
}
