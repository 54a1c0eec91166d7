/*
 * Builds a SOAP request envelope as a string from a method name, a method namespace URI, a
 * namespace list and a tree of named parameters, posts it over HTTP and parses the reply. Callers
 * add parameters through SOAP.AddParam or AddParamAttribute, which split dotted names into paths
 * and merge them into a tree of SOAPParam nodes held in SOAPParamList; each such call clears
 * m_boPacketBuilt. SendRequest calls BuildPacket while that flag is clear, then posts the cached
 * packet. BuildPacket also records the envelope prefix that SendRequest needs to find the response
 * element. Any exception in SendRequest is caught, kept in LastException and reported as false.
 */
using System;
using System.Text;
using System.Net;
using System.IO;
using System.Collections;

using WeltaTia.PaymentSystem;
using WeltaTia.Common;

namespace WeltaTia.Common.SOAP
{
	/// <summary>
	/// Prefix and namespace URI pair, both fixed at construction.
	/// </summary>
	internal class SOAPNamespace
	{
		private string m_szNamespace;
		private string m_szPrefix;

		public string Namespace
		{
			get { return m_szNamespace; }
		}

		public string Prefix
		{
			get { return m_szPrefix; }
		}

		public SOAPNamespace(string szPrefix, string szNamespace)
		{
			m_szNamespace = szNamespace;
			m_szPrefix = szPrefix;
		}
	}


	/// <summary>
	/// Ordered namespace list in which order matters: SOAP.BuildPacket treats entry 0 as the
	/// envelope namespace and declares the later entries after it.
	/// </summary>
	internal class SOAPNamespaceList
	{
		ArrayList m_lsnSOAPNamespaceList;

		public SOAPNamespace this[int nIndex]
		{
			get
			{
				// An out-of-range index raises a plain System.Exception rather than
				// ArgumentOutOfRangeException.
				if ((nIndex < 0) || (nIndex >= m_lsnSOAPNamespaceList.Count))
				{
					throw (new System.Exception("Array index out of bounds"));
				}
				return (SOAPNamespace) m_lsnSOAPNamespaceList[nIndex];
			}
		}

		public int Count
		{
			get { return m_lsnSOAPNamespaceList.Count; }
		}

		public void Add(SOAPNamespace snSOAPNamespace)
		{
			m_lsnSOAPNamespaceList.Add(snSOAPNamespace);
		}

		public void Add(string szPrefix, string szSOAPNamespace)
		{
			m_lsnSOAPNamespaceList.Add(new SOAPNamespace(szPrefix, szSOAPNamespace));
		}

		public SOAPNamespaceList()
		{
			m_lsnSOAPNamespaceList = new ArrayList();
		}
	}

	/// <summary>
	/// One XML element of the request body: a name, a text value, its attributes and its child
	/// elements, which ToXMLString writes out recursively.
	/// </summary>
	internal class SOAPParam
	{
		private string m_szName;
		private string m_szValue;
		private SOAPParamAttributeList m_lspaSOAPParamAttributeList;
		private SOAPParamList m_lspSOAPParamList;

		public string Name
		{
			get { return m_szName; }
		}

		public string Value
		{
			get { return m_szValue; }
			set { m_szValue = value; }
		}

		public SOAPParamAttributeList SOAPParamAttributeList
		{
			get { return m_lspaSOAPParamAttributeList; }
		}

		public SOAPParamList SOAPParamList
		{
			get { return m_lspSOAPParamList; }
		}


		public SOAPParam(string szName, string szValue)
			: this(szName, szValue, null)
		{
		}
		

		/// <summary>
		/// Each attribute is copied into a new object in a list owned by this param, so later
		/// changes to the caller's list do not reach it. Both the attribute list and the child list
		/// are always created, even when null is passed.
		/// </summary>
		public SOAPParam(string szName, string szValue, SOAPParamAttributeList lspaSOAPParamAttributeList)
		{
			int i = 0;
			SOAPParamAttribute spaSOAPParamAttribute = null;

			m_szName = szName;
			m_szValue = szValue;

			m_lspSOAPParamList = new SOAPParamList();
			m_lspaSOAPParamAttributeList = new SOAPParamAttributeList();

			if (lspaSOAPParamAttributeList != null)
			{
				for (i = 0; i < lspaSOAPParamAttributeList.Count; i++)
				{
					spaSOAPParamAttribute = new SOAPParamAttribute(lspaSOAPParamAttributeList[i].Name, lspaSOAPParamAttributeList[i].Value);
					m_lspaSOAPParamAttributeList.Add(spaSOAPParamAttribute);
				}
			}
		}

		/// <summary>
		/// Writes the start tag, then each attribute value and the text passed through
		/// SharedFunctions.ReplaceCharsInStringWithEntities, then each child in list order. For
		/// example, Name "Card" with an empty Value and one child "Number" with Value "4" gives
		/// &lt;Card&gt;&lt;Number&gt;4&lt;/Number&gt;&lt;/Card&gt;. Name is written as given, with
		/// no entity replacement.
		/// </summary>
		public string ToXMLString()
		{
			StringBuilder sbXMLStringBuilder;
			int i;
			SOAPParam spSOAPParam = null;
			SOAPParamAttribute spAttribute=null;

			sbXMLStringBuilder = new StringBuilder();

			sbXMLStringBuilder.AppendFormat("<{0}", Name);
			if (m_lspaSOAPParamAttributeList != null)
			{
				for (i = 0; i < m_lspaSOAPParamAttributeList.Count; i++)
				{
					spAttribute = m_lspaSOAPParamAttributeList[i];
					if (spAttribute != null)
					{
						sbXMLStringBuilder.AppendFormat(" {0}=\"{1}\"", spAttribute.Name, SharedFunctions.ReplaceCharsInStringWithEntities(spAttribute.Value));
					}
				}
			}


			// The element self-closes only when it has no children and Value is exactly the empty
			// string; when both text and children exist, the text is written before the children.
			if ((m_lspSOAPParamList.Count == 0) && (Value == ""))
			{
				sbXMLStringBuilder.Append(" />");
			}
			else
			{
				sbXMLStringBuilder.Append(">");
				if (Value != "")
				{
					sbXMLStringBuilder.Append(SharedFunctions.ReplaceCharsInStringWithEntities(Value));
				}
				// Null entries in the child list are skipped rather than written.
				for (i = 0; i < m_lspSOAPParamList.Count; i++)
				{
					spSOAPParam = m_lspSOAPParamList[i];
					if (spSOAPParam != null)
					{
						sbXMLStringBuilder.Append(spSOAPParam.ToXMLString());
					}
				}
				sbXMLStringBuilder.AppendFormat("</{0}>", Name);
			}
			return sbXMLStringBuilder.ToString();
		}
	}


	/// <summary>
	/// Child elements in insertion order, which is also the order they are written in.
	/// </summary>
	internal class SOAPParamList
	{
		ArrayList m_lspSOAPParamList;

		public SOAPParam this[int nIndex]
		{
			get
			{
				if ((nIndex < 0) || (nIndex >= m_lspSOAPParamList.Count))
				{
					throw (new System.Exception("Array index out of bounds"));
				}
				return (SOAPParam) m_lspSOAPParamList[nIndex];
			}
		}


		/// <summary>
		/// Returns the nIndex-th element, counting from zero, among those whose Name matches
		/// exactly and case-sensitively, or null if there are fewer matches. For example, with
		/// names [A, B, A], asking for ("A", 1) returns the third element and ("A", 2) returns
		/// null.
		/// </summary>
		public SOAPParam SOAPParamInList(string szTagNameToFind, int nIndex)
		{
			SOAPParam spSOAPParam = null;
			bool boFound = false;
			int nCurrentFoundCount = 0;
			int i = 0;
			SOAPParam spSOAPParamCompare = null;

			while ((!boFound) && (i < m_lspSOAPParamList.Count))
			{
				spSOAPParamCompare = this[i];
				if (spSOAPParamCompare.Name == szTagNameToFind)
				{
					if (nCurrentFoundCount == nIndex)
					{
						boFound = true;
						spSOAPParam = spSOAPParamCompare;
					}
					else
					{
						nCurrentFoundCount++;
					}
				}
				i++;
			}
			return spSOAPParam;
		}


		public int Count
		{
			get { return m_lspSOAPParamList.Count; }
		}

		public void Add(SOAPParam spSOAPParam)
		{
			m_lspSOAPParamList.Add(spSOAPParam);
		}

		/// <summary>
		/// Null or empty names are dropped without error.
		/// </summary>
		public void Add(string szName, string szValue)
		{
			if ((szName != null) && (szName != "")) 
			{
				m_lspSOAPParamList.Add(new SOAPParam(szName, szValue));
			}
		}

		public SOAPParamList()
		{
			m_lspSOAPParamList = new ArrayList();
		}
	}

	/// <summary>
	/// Attribute name and value, fixed at construction.
	/// </summary>
	internal class SOAPParamAttribute
	{
		private string m_szName;
		private string m_szValue;

		public string Name
		{
			get { return m_szName; }
		}

		public string Value
		{
			get { return m_szValue; }
		}

		public SOAPParamAttribute(string szName, string szValue)
		{
			m_szName = szName;
			m_szValue = szValue;
		}
	}

	internal class SOAPParamAttributeList
	{
		ArrayList m_lspaSOAPParamAttributeList;

		public SOAPParamAttribute this[int nIndex]
		{
			get
			{
				if ((nIndex < 0) || (nIndex >= m_lspaSOAPParamAttributeList.Count))
				{
					throw (new System.Exception("Array index out of bounds"));
				}
				return (SOAPParamAttribute) m_lspaSOAPParamAttributeList[nIndex];
			}
		}


		public int Count
		{
			get { return m_lspaSOAPParamAttributeList.Count; }
		}

		public void Add(SOAPParamAttribute spaSOAPParamAttribute)
		{
			m_lspaSOAPParamAttributeList.Add(spaSOAPParamAttribute);
		}

		/// <summary>
		/// As with parameters, null or empty names are dropped without error.
		/// </summary>
		public void Add(string szName, string szValue)
		{
			if ((szName != null) && (szName != "")) 
			{
				m_lspaSOAPParamAttributeList.Add(new SOAPParamAttribute(szName, szValue));
			}
		}

		public SOAPParamAttributeList()
		{
			m_lspaSOAPParamAttributeList = new ArrayList();
		}
	}


	/// <summary>
	/// One SOAP call: method, addresses, namespaces and parameter tree, together with the packet
	/// and reply produced by the last BuildPacket and SendRequest.
	/// </summary>
	internal class SOAP
	{
		private string m_szMethod;
		private string m_szMethodURI;
		private string m_szURL;
		private string m_szActionURI;
		private string m_szSOAPEncoding;
		/// <summary>
		/// Cleared by every private AddParam call and set by BuildPacket. SendRequest rebuilds only
		/// while it is false, so a parameter added after a build still reaches the next request.
		/// </summary>
		private bool m_boPacketBuilt;
		private string m_szLastResponse;
		private string m_szSOAPPacket;
		/// <summary>
		/// Envelope prefix chosen by the last BuildPacket. SendRequest builds the response path
		/// from it, so it is only meaningful after a build.
		/// </summary>
		private string m_szSOAPNamespacePrefix;
		private XmlParser m_xmlParser;
		private XmlTag m_xmlTag;
		/// <summary>
		/// Null leaves the HttpWebRequest default timeout in place. Otherwise its Value is assigned
		/// to HttpWebRequest.Timeout, which is in milliseconds.
		/// </summary>
		private NullableInt32 m_nTimeout;
		private System.Exception m_eLastException;

		private SOAPNamespaceList m_lsnSOAPNamespaceList;
		private SOAPParamList m_lspSOAPParamList;

		public string Method
		{
			get { return m_szMethod; }
		}

		public string MethodURI
		{
			get { return m_szMethodURI; }
		}

		public string URL
		{
			get { return m_szURL; }
			set { m_szURL = value; }
		}

		public string ActionURI
		{
			get { return m_szActionURI; }
		}

		public string SOAPEncoding
		{
			get { return m_szSOAPEncoding; }
		}

		public bool PacketBuilt
		{
			get { return m_boPacketBuilt; }
		}

		public string LastResponse
		{
			get { return m_szLastResponse; }
		}

		public string SOAPPacket
		{
			get { return m_szSOAPPacket; }
		}

		public XmlTag XmlTag
		{
			get { return m_xmlTag; }
		}

		public NullableInt32 Timeout
		{
			get { return m_nTimeout; }
			set { m_nTimeout = value; }
		}

		public System.Exception LastException
		{
			get { return m_eLastException; }
		}

		/// <summary>
		/// Assembles the XML declaration, the Envelope with its namespace declarations, the Body,
		/// and a method element whose default namespace is MethodURI and which holds every
		/// top-level parameter. With the default namespaces and method "Pay" under "urn:x", the
		/// packet starts &lt;soap:Envelope xmlns:soap="..." xmlns:xsi="..."
		/// xmlns:xsd="..."&gt;&lt;soap:Body&gt;&lt;Pay xmlns="urn:x"&gt;.
		/// </summary>
		public void BuildPacket()
		{
			StringBuilder sbPacket, sbRequestNamespaces;
			SOAPNamespace snSOAPNamespace = null;
			string szSOAPNamespace;
			string szSOAPNamespacePrefix;
			int i = 0;
			SOAPParam spSOAPParam = null;

			sbPacket = new StringBuilder();

			sbPacket.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			// Entry 0 supplies the envelope namespace and prefix. An empty list or a null entry
			// falls back to the standard envelope namespace and the prefix "soap"; an empty or
			// null part of the entry falls back on its own, independently of the other part.
			if (m_lsnSOAPNamespaceList.Count == 0)
			{
				szSOAPNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
				szSOAPNamespacePrefix = "soap";
			}
			else
			{
				snSOAPNamespace = m_lsnSOAPNamespaceList[0];
				if (snSOAPNamespace == null)
				{
					szSOAPNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
					szSOAPNamespacePrefix = "soap";
				}
				else
				{
					if ((snSOAPNamespace.Namespace == null) || (snSOAPNamespace.Namespace == ""))
					{
						szSOAPNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
					}
					else
					{
						szSOAPNamespace = snSOAPNamespace.Namespace;
					}
					if (snSOAPNamespace.Prefix == "" || snSOAPNamespace.Prefix == null)
					{
						szSOAPNamespacePrefix = "soap";
					}
					else
					{
						szSOAPNamespacePrefix = snSOAPNamespace.Prefix;
					}
				}
			}

			m_szSOAPNamespacePrefix = szSOAPNamespacePrefix;
			sbRequestNamespaces = new StringBuilder();

			sbRequestNamespaces.AppendFormat("<{0}:Envelope xmlns:{1}=\"{2}\"", szSOAPNamespacePrefix, szSOAPNamespacePrefix, szSOAPNamespace);
			// Later entries are declared only when the entry is non-null and neither its prefix
			// nor its namespace is the empty string.
			for (i = 1; i < m_lsnSOAPNamespaceList.Count; i++)		//Start at one so as not to add soap namespace again
			{
				snSOAPNamespace = m_lsnSOAPNamespaceList[i];
				if ((snSOAPNamespace != null) && (snSOAPNamespace.Namespace != "") && (snSOAPNamespace.Prefix != ""))
				{
					sbRequestNamespaces.AppendFormat(" xmlns:{0}=\"{1}\"", snSOAPNamespace.Prefix, snSOAPNamespace.Namespace);
				}
			}
			sbRequestNamespaces.Append('>');

			sbPacket.Append(sbRequestNamespaces.ToString());

			sbRequestNamespaces = new StringBuilder();					// Reuse string builder
			sbRequestNamespaces.AppendFormat("<{0}:Body>", szSOAPNamespacePrefix);
			sbPacket.Append(sbRequestNamespaces.ToString());

			sbRequestNamespaces = new StringBuilder();
			// Method and MethodURI are inserted as given. Because this xmlns is a default
			// namespace, unprefixed parameter elements fall into MethodURI.
			sbRequestNamespaces.AppendFormat("<{0} xmlns=\"{1}\">", Method, MethodURI);
			sbPacket.Append(sbRequestNamespaces.ToString());
			for (i = 0; i < m_lspSOAPParamList.Count; i++)
			{
				spSOAPParam = m_lspSOAPParamList[i];
				if (spSOAPParam != null)
				{
					sbPacket.Append(spSOAPParam.ToXMLString());
				}
			}
			sbRequestNamespaces = new StringBuilder();					// Reuse string builder
			sbRequestNamespaces.AppendFormat("</{0}>", Method);
			sbPacket.Append(sbRequestNamespaces.ToString());

			sbRequestNamespaces = new StringBuilder();					// Reuse string builder
			sbRequestNamespaces.AppendFormat("</{0}:Body></{1}:Envelope>", szSOAPNamespacePrefix, szSOAPNamespacePrefix);
			sbPacket.Append(sbRequestNamespaces.ToString());
			// The packet is cached here and reused by SendRequest until a parameter change clears
			// PacketBuilt. Changing URL needs no rebuild, because the packet does not contain it.
			m_szSOAPPacket = sbPacket.ToString();

			m_boPacketBuilt = true;
		}

		/// <summary>
		/// Posts the packet to URL and parses the reply. Returns true only when the post, the read
		/// and the parse all succeed; XmlTag then holds the result of looking up the response path.
		/// </summary>
		public bool SendRequest()
		{
			HttpWebRequest httpWebRequest;
			WebResponse webResponse;
			string szResponse=null;
			StreamWriter streamWriter;
			Stream outputStream;
			StreamReader streamReader;
			Stream responseStream;
			StringBuilder sbTagLocation;
			bool boSuccess = false;

			if (!m_boPacketBuilt)
			{
				BuildPacket();
			}
			// Earlier results are cleared first, so a failed call leaves XmlTag null rather than
			// holding the previous reply's tag. LastResponse is not cleared, so after a failure
			// that happens before the reply is read, it still holds the previous call's text.
			m_eLastException = null;

			m_xmlParser = null;
			m_xmlTag = null;

			try
			{

				httpWebRequest = (HttpWebRequest)WebRequest.Create(URL);
				httpWebRequest.UserAgent = "WeltaTia SOAP Library .NET";
				httpWebRequest.Method = "POST";
				httpWebRequest.ContentType = "text/xml; charset=utf-8";
				// ActionURI is wrapped in double quotes. When the constructor left it null,
				// because Method or MethodURI was empty, the header value is just two quote marks.
				httpWebRequest.Headers.Add("SOAPAction", "\"" + ActionURI + "\"");
				// With KeepAlive off, each call uses its own connection.
				httpWebRequest.KeepAlive = false;

				if (m_nTimeout != null)
				{
					httpWebRequest.Timeout = m_nTimeout.Value;
				}

				outputStream = httpWebRequest.GetRequestStream();
				// A StreamWriter opened on a stream writes UTF-8 without a byte order mark by
				// default, which matches the charset in ContentType. The body is flushed and the
				// request stream closed before GetResponse, so the full body is sent first.
				streamWriter = new StreamWriter(outputStream);
				streamWriter.Write(SOAPPacket);
				streamWriter.Flush();
				outputStream.Close();

				webResponse = httpWebRequest.GetResponse();

				responseStream = webResponse.GetResponseStream();
				streamReader = new StreamReader(responseStream);
				szResponse = streamReader.ReadToEnd();
				responseStream.Close();

				m_szLastResponse = szResponse;

				m_xmlParser = new XmlParser();
				// A parse failure is turned into an exception so that it takes the same path as
				// network errors and ends up in LastException.
				if (!m_xmlParser.ParseBuffer(szResponse))
				{
					throw (new System.Exception("Could not parse response string"));
				}
				sbTagLocation = new StringBuilder();
				// The reply path uses the envelope prefix that BuildPacket wrote. For example, "soap"
				// and method "Foo" give "soap:Envelope.soap:Body.FooResponse".
				sbTagLocation.AppendFormat("{0}:Envelope.{1}:Body.{2}Response", m_szSOAPNamespacePrefix, m_szSOAPNamespacePrefix, Method);
				m_xmlTag = m_xmlParser.GetTag(sbTagLocation.ToString());

				boSuccess = true;
			}
			catch (System.Exception e)
			{
				// Every exception is caught here, including HTTP error statuses, which GetResponse
				// reports as WebException. Callers must read LastException to learn the cause.
				boSuccess = false;
				m_eLastException = e;
			}
			return boSuccess;
		}

		/// <summary>
		/// Uses the standard SOAP encoding URI and the default namespaces, with URL null.
		/// SendRequest then fails until the URL property is set.
		/// </summary>
		public SOAP(string szMethod, string szMethodURI)
			: this(szMethod, szMethodURI, null, "http://schemas.xmlsoap.org/soap/encoding/", true, null)
		{
		}

		public SOAP(string szMethod, string szMethodURI, string szURL)
			: this(szMethod, szMethodURI, szURL, "http://schemas.xmlsoap.org/soap/encoding/", true, null)
		{
		}


		public SOAP(string szMethod, string szMethodURI, string szURL, string szSOAPEncoding, bool boAddDefaultNamespaces, SOAPNamespaceList lsnSOAPNamespaceList)
		{
			SOAPNamespace snSOAPNamespace;
			int i=0;

			m_szMethod = szMethod;
			m_szMethodURI = szMethodURI;
			m_szURL = szURL;
			m_szSOAPEncoding = szSOAPEncoding;

			if ((m_szMethodURI != "")&&(m_szMethod != ""))
			{
				if (m_szMethodURI[m_szMethodURI.Length-1] == '/') 
				{
					m_szActionURI = m_szMethodURI + m_szMethod;
				}
				else
				{
					m_szActionURI = m_szMethodURI + "/" + m_szMethod;
				}
			}
			m_lsnSOAPNamespaceList = new SOAPNamespaceList();
			if (boAddDefaultNamespaces)
			{
				// This entry must stay first, because BuildPacket reads index 0 as the envelope
				// namespace.
				snSOAPNamespace = new SOAPNamespace("soap", "http://schemas.xmlsoap.org/soap/envelope/");
				m_lsnSOAPNamespaceList.Add(snSOAPNamespace);

				snSOAPNamespace = new SOAPNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");
				m_lsnSOAPNamespaceList.Add(snSOAPNamespace);

				snSOAPNamespace = new SOAPNamespace("xsd", "http://www.w3.org/2001/XMLSchema");
				m_lsnSOAPNamespaceList.Add(snSOAPNamespace);
			}
			// Caller namespaces are copied after the defaults. With boAddDefaultNamespaces false,
			// the caller's first entry becomes the envelope namespace in BuildPacket.
			if (lsnSOAPNamespaceList != null)
			{
				for (i = 0; i < lsnSOAPNamespaceList.Count; i++)
				{
					snSOAPNamespace = new SOAPNamespace(lsnSOAPNamespaceList[i].Prefix, lsnSOAPNamespaceList[i].Namespace);
					m_lsnSOAPNamespaceList.Add(snSOAPNamespace);
				}
			}
			m_lspSOAPParamList = new SOAPParamList();
			m_boPacketBuilt = false;
		}

		public void AddParam(string szName, string szValue)
		{
			AddParam(szName, szValue, null);
		}

		/// <summary>
		/// Value overwrite is on, so naming an existing element replaces its value and appends
		/// these attributes to it.
		/// </summary>
		public void AddParam(string szName, string szValue, SOAPParamAttributeList lspaSOAPParamAttributeList)
		{
			SOAPParam spSOAPParam = new SOAPParam(szName, szValue, lspaSOAPParamAttributeList);
			AddParam(spSOAPParam, true);
		}

		/// <summary>
		/// Adds one attribute to the named element, creating that element and any missing parents
		/// with empty values if needed. Overwrite is off, so an existing element keeps its value.
		/// </summary>
		public void AddParamAttribute(string szName, string szParamAttributeName, string szParamAttributeValue)
		{
			SOAPParam spSOAPParam;
			SOAPParamAttributeList lspaSOAPParamAttributeList = new SOAPParamAttributeList();
			SOAPParamAttribute spaSOAPParamAttribute = new SOAPParamAttribute(szParamAttributeName, szParamAttributeValue);

			lspaSOAPParamAttributeList.Add(spaSOAPParamAttribute);
			spSOAPParam = new SOAPParam(szName, "", lspaSOAPParamAttributeList);

			AddParam(spSOAPParam, false);
		}

		/// <summary>
		/// Works like the overload above but takes a ready attribute object. The SOAPParam
		/// constructor and AddParam both copy it, so the caller's instance is never stored in the
		/// tree.
		/// </summary>
		public void AddParamAttribute(string szName, SOAPParamAttribute spaSOAPParamAttribute)
		{
			SOAPParam spSOAPParam;
			SOAPParamAttributeList lspaSOAPParamAttributeList = new SOAPParamAttributeList();

			lspaSOAPParamAttributeList.Add(spaSOAPParamAttribute);
			spSOAPParam = new SOAPParam(szName, "", lspaSOAPParamAttributeList);

			AddParam(spSOAPParam, false);
		}

		/// <summary>
		/// Merges a param into the tree along its dotted path. SharedFunctions.GetArrayNameAndIndex
		/// splits each segment into a name and an index, and the index picks which same-named
		/// sibling to match. Matching stops at the first missing segment, and each remaining
		/// segment is then created new without a lookup. Only the last segment receives the value
		/// and attributes; the parents it creates have empty values.
		/// </summary>
		private void AddParam(SOAPParam spSOAPParam, bool boOverWriteValue)
		{
			StringList slParamNameSplit;
			int nIndex=0;
			string szParamName;
			string szParamNameWithoutIndex;
			int i = 0;
			int j = 0;
			SOAPParamList lspLevelList;
			SOAPParam spNewParamInTree, spParamExist;
			bool boTopLevelFound = false;

			slParamNameSplit = SharedFunctions.GetStringListFromCharSeparatedString(spSOAPParam.Name, '.');
			// A name without a dot is looked up like any other, so repeating it updates one element.
			lspLevelList = m_lspSOAPParamList;
			// For example, on an empty tree, "Card.Number" = "4" creates Card with an empty value
			// and Number = "4" inside it. A later "Card.Expiry" finds Card at i = 0 and creates
			// Expiry beside Number.
			for (i = 0; i < slParamNameSplit.Count; i++)
			{
				szParamName = slParamNameSplit[i];
				szParamNameWithoutIndex = SharedFunctions.GetArrayNameAndIndex(szParamName, out nIndex);
				// A lookup runs for the first segment, and after that only while every earlier
				// segment was found.
				if (boTopLevelFound || i == 0)
				{
					spParamExist = lspLevelList.SOAPParamInList(szParamNameWithoutIndex, nIndex);
					if (spParamExist == null)
					{
						boTopLevelFound = false;
					}
					else
					{
						boTopLevelFound = true;
						if (i == (slParamNameSplit.Count - 1))
						{
							// Attributes are always appended, so adding an attribute whose name
							// already exists writes that name twice.
							if (boOverWriteValue)
							{
								spParamExist.Value = spSOAPParam.Value;
							}
							for (j = 0; j < spSOAPParam.SOAPParamAttributeList.Count; j++)
							{
								SOAPParamAttribute spAttribute = spSOAPParam.SOAPParamAttributeList[j];
								if (spAttribute != null)
								{
									SOAPParamAttribute spaSOAPParamAttribute = new SOAPParamAttribute(spAttribute.Name, spAttribute.Value);
									spParamExist.SOAPParamAttributeList.Add(spaSOAPParamAttribute);
								}
							}
						}
						// Descending here lets the next segment search the found element's
						// children.
						lspLevelList = spParamExist.SOAPParamList;
					}
				}
				// When the requested occurrence is missing, one new element is appended at the end
				// of this level, whatever index was asked for.
				if (!boTopLevelFound)
				{
					if (i == (slParamNameSplit.Count - 1))
					{
						SOAPParamAttributeList lspaSOAPParamAttributeList = new SOAPParamAttributeList();
						for (j = 0; j < spSOAPParam.SOAPParamAttributeList.Count; j++)
						{
							SOAPParamAttribute spAttribute = spSOAPParam.SOAPParamAttributeList[j];
							if (spAttribute != null)
							{
								SOAPParamAttribute spaSOAPParamAttribute = new SOAPParamAttribute(spAttribute.Name, spAttribute.Value);
								lspaSOAPParamAttributeList.Add(spaSOAPParamAttribute);
							}
						}
						spNewParamInTree = new SOAPParam(szParamNameWithoutIndex, spSOAPParam.Value, lspaSOAPParamAttributeList);
					}
					else
					{
						spNewParamInTree = new SOAPParam(szParamNameWithoutIndex, "");
					}
					lspLevelList.Add(spNewParamInTree);
					lspLevelList = spNewParamInTree.SOAPParamList;
				}
			}
			// Any change forces the next SendRequest to rebuild the packet.
			m_boPacketBuilt = false;
		}
	}
}
