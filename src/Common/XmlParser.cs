using System.Globalization;
using System.Xml;

namespace WeltaTia.Common
{
	/// <summary>
	/// Reads an XML document with System.Xml and hands out its elements by dotted path.
	/// </summary>
	internal class XmlParser
	{
		private XmlDocument m_xdXmlDocument;

		/// <summary>
		/// Returns false, and keeps no document, for text that is not XML.
		/// </summary>
		public bool ParseBuffer(string szXmlBuffer)
		{
			XmlDocument xdXmlDocument = new XmlDocument();

			m_xdXmlDocument = null;
			try
			{
				xdXmlDocument.LoadXml(szXmlBuffer);
			}
			catch (XmlException)
			{
				return false;
			}
			m_xdXmlDocument = xdXmlDocument;
			return true;
		}

		/// <summary>
		/// The path starts at the document element, for example
		/// "soap:Envelope.soap:Body.FooResponse". Null when nothing is at that path.
		/// </summary>
		public XmlTag GetTag(string szXmlPath)
		{
			if (m_xdXmlDocument == null)
			{
				return null;
			}
			return new XmlTag(m_xdXmlDocument).GetTag(szXmlPath);
		}
	}

	/// <summary>
	/// One element of a parsed document. Paths below it are dotted qualified names, and each
	/// segment may carry [n] to pick the nth child element of that name.
	/// </summary>
	internal class XmlTag
	{
		private XmlNode m_xnXmlNode;

		public XmlTag GetTag(string szXmlPath)
		{
			StringList slPathSplit = SharedFunctions.GetStringListFromCharSeparatedString(szXmlPath, '.');
			XmlNode xnXmlNode = m_xnXmlNode;
			int i;

			for (i = 0; (i < slPathSplit.Count) && (xnXmlNode != null); i++)
			{
				xnXmlNode = GetChildElement(xnXmlNode, slPathSplit[i]);
			}
			if (xnXmlNode == null)
			{
				return null;
			}
			return new XmlTag(xnXmlNode);
		}

		/// <summary>
		/// The last segment names a child element, whose text is given, or where there is no such
		/// child, an attribute. Returns false, with a null value, when neither is there.
		/// </summary>
		public bool GetStringValue(string szXmlPath, out string szValue)
		{
			XmlTag xtParentTag = this;
			string szValueName = szXmlPath;
			int nLastDot = szXmlPath.LastIndexOf('.');
			XmlNode xnValueNode;

			szValue = null;
			if (nLastDot >= 0)
			{
				xtParentTag = GetTag(szXmlPath.Substring(0, nLastDot));
				szValueName = szXmlPath.Substring(nLastDot + 1);
			}
			if (xtParentTag == null)
			{
				return false;
			}
			xnValueNode = GetChildElement(xtParentTag.m_xnXmlNode, szValueName);
			if ((xnValueNode == null) && (xtParentTag.m_xnXmlNode.Attributes != null))
			{
				xnValueNode = xtParentTag.m_xnXmlNode.Attributes[szValueName];
			}
			if (xnValueNode == null)
			{
				return false;
			}
			szValue = xnValueNode.InnerText;
			return true;
		}

		/// <summary>
		/// Returns false when the value is missing or is not an integer.
		/// </summary>
		public bool GetIntegerValue(string szXmlPath, out int nValue)
		{
			string szValue;

			nValue = 0;
			if (!GetStringValue(szXmlPath, out szValue))
			{
				return false;
			}
			return int.TryParse(szValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out nValue);
		}

		private static XmlNode GetChildElement(XmlNode xnParentNode, string szName)
		{
			int nIndex;
			int nFoundCount = 0;
			string szNameWithoutIndex = SharedFunctions.GetArrayNameAndIndex(szName, out nIndex);

			foreach (XmlNode xnChildNode in xnParentNode.ChildNodes)
			{
				if ((xnChildNode.NodeType == XmlNodeType.Element) && (xnChildNode.Name == szNameWithoutIndex))
				{
					if (nFoundCount == nIndex)
					{
						return xnChildNode;
					}
					nFoundCount++;
				}
			}
			return null;
		}

		internal XmlTag(XmlNode xnXmlNode)
		{
			m_xnXmlNode = xnXmlNode;
		}
	}
}
