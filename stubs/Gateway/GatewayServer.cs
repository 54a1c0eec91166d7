// A stand-in for the payment gateway, which can't be reached from these machines. It answers the
// 3-D Secure environment step on a loopback URL, computing each reply from the request, and
// authorises nothing.
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace WeltaTia.Stubs.Gateway
{
	public class GatewayServer
	{
		private const string SOAP_NAMESPACE = "http://schemas.xmlsoap.org/soap/envelope/";
		private const string GATEWAY_NAMESPACE = "https://www.weltatia.net/";

		private string m_szURL;
		private HttpListener m_hlListener;
		private Thread m_thListenThread;
		/// <summary>
		/// The first answer to each cross reference, as a two-item array of status code and message.
		/// </summary>
		private Hashtable m_htFirstAnswers;

		public GatewayServer(string szURL)
		{
			m_szURL = szURL;
			m_htFirstAnswers = new Hashtable();
		}

		public void Start()
		{
			m_hlListener = new HttpListener();
			m_hlListener.Prefixes.Add(m_szURL);
			m_hlListener.Start();
			m_thListenThread = new Thread(Listen);
			m_thListenThread.IsBackground = true;
			m_thListenThread.Start();
		}

		public void Stop()
		{
			m_hlListener.Close();
			m_thListenThread.Join();
		}

		private void Listen()
		{
			HttpListenerContext hlcContext;
			string szRequest;
			string szReply;
			byte[] abReply;

			while (true)
			{
				try
				{
					hlcContext = m_hlListener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				using (StreamReader srReader = new StreamReader(hlcContext.Request.InputStream, Encoding.UTF8))
				{
					szRequest = srReader.ReadToEnd();
				}
				szReply = (hlcContext.Request.HttpMethod == "POST") ? BuildReply(szRequest) : null;
				if (szReply == null)
				{
					hlcContext.Response.StatusCode = 400;
				}
				else
				{
					abReply = new UTF8Encoding(false).GetBytes(szReply);
					hlcContext.Response.ContentType = "text/xml; charset=utf-8";
					hlcContext.Response.OutputStream.Write(abReply, 0, abReply.Length);
				}
				hlcContext.Response.Close();
			}
		}

		/// <summary>
		/// Null when the body is not a ThreeDSecureEnvironment request.
		/// </summary>
		private string BuildReply(string szRequest)
		{
			XmlDocument xdRequest = new XmlDocument();
			XmlNamespaceManager xnmNamespaces = new XmlNamespaceManager(xdRequest.NameTable);
			XmlNode xnMethod;
			string szMerchantID, szPassword, szCrossReference, szMethodData;
			ArrayList lszMissing = new ArrayList();
			string[] aszFirstAnswer;
			int nStatusCode;
			string szMessage;

			try
			{
				xdRequest.LoadXml(szRequest);
			}
			catch (XmlException)
			{
				return null;
			}
			xnmNamespaces.AddNamespace("soap", SOAP_NAMESPACE);
			xnmNamespaces.AddNamespace("g", GATEWAY_NAMESPACE);
			xnMethod = xdRequest.SelectSingleNode("/soap:Envelope/soap:Body/g:ThreeDSecureEnvironment", xnmNamespaces);
			if (xnMethod == null)
			{
				return null;
			}
			szMerchantID = GetText(xnMethod, "g:ThreeDSecureMessage/g:MerchantAuthentication/@MerchantID", xnmNamespaces, "MerchantID", lszMissing);
			szPassword = GetText(xnMethod, "g:ThreeDSecureMessage/g:MerchantAuthentication/@Password", xnmNamespaces, "Password", lszMissing);
			szCrossReference = GetText(xnMethod, "g:ThreeDSecureMessage/g:ThreeDSecureEnvironmentData/@CrossReference", xnmNamespaces, "CrossReference", lszMissing);
			szMethodData = GetText(xnMethod, "g:ThreeDSecureMessage/g:ThreeDSecureEnvironmentData/g:MethodData", xnmNamespaces, "MethodData", null);

			if (lszMissing.Count > 0)
			{
				return WriteReply(30, "Input variable errors", lszMissing, null, null);
			}
			aszFirstAnswer = (string[]) m_htFirstAnswers[szCrossReference];
			if (aszFirstAnswer != null)
			{
				return WriteReply(20, "Duplicate transaction", null, aszFirstAnswer, null);
			}
			nStatusCode = 3;
			szMessage = "3-D Secure authentication required " + ((szMethodData == null) ? "(no method data)" : "(method data received)");
			m_htFirstAnswers[szCrossReference] = new string[] { nStatusCode.ToString(), szMessage };
			return WriteReply(nStatusCode, szMessage, null, null, szCrossReference);
		}

		/// <summary>
		/// A missing or empty item gives null, and its name is added to lszMissing where one is given.
		/// </summary>
		private static string GetText(XmlNode xnMethod, string szXPath, XmlNamespaceManager xnmNamespaces, string szName, ArrayList lszMissing)
		{
			XmlNode xnNode = xnMethod.SelectSingleNode(szXPath, xnmNamespaces);

			if ((xnNode != null) && (xnNode.InnerText != ""))
			{
				return xnNode.InnerText;
			}
			if (lszMissing != null)
			{
				lszMissing.Add(szName + " is missing");
			}
			return null;
		}

		/// <summary>
		/// The transaction output is written only for a cross reference that was processed.
		/// </summary>
		private string WriteReply(int nStatusCode, string szMessage, ArrayList lszErrorMessages, string[] aszPreviousAnswer, string szCrossReference)
		{
			MemoryStream msReply = new MemoryStream();
			XmlWriterSettings xwsSettings = new XmlWriterSettings();
			int i;

			xwsSettings.Encoding = new UTF8Encoding(false);
			using (XmlWriter xwWriter = XmlWriter.Create(msReply, xwsSettings))
			{
				xwWriter.WriteStartDocument();
				xwWriter.WriteStartElement("soap", "Envelope", SOAP_NAMESPACE);
				xwWriter.WriteStartElement("soap", "Body", SOAP_NAMESPACE);
				xwWriter.WriteStartElement("ThreeDSecureEnvironmentResponse", GATEWAY_NAMESPACE);
				xwWriter.WriteStartElement("ThreeDSecureEnvironmentResult", GATEWAY_NAMESPACE);
				if (szCrossReference != null)
				{
					xwWriter.WriteAttributeString("AuthorisationAttempted", "false");
				}
				xwWriter.WriteElementString("StatusCode", GATEWAY_NAMESPACE, nStatusCode.ToString());
				xwWriter.WriteElementString("Message", GATEWAY_NAMESPACE, szMessage);
				if (lszErrorMessages != null)
				{
					xwWriter.WriteStartElement("ErrorMessages", GATEWAY_NAMESPACE);
					for (i = 0; i < lszErrorMessages.Count; i++)
					{
						xwWriter.WriteStartElement("MessageDetail", GATEWAY_NAMESPACE);
						xwWriter.WriteElementString("Detail", GATEWAY_NAMESPACE, (string) lszErrorMessages[i]);
						xwWriter.WriteEndElement();
					}
					xwWriter.WriteEndElement();
				}
				if (aszPreviousAnswer != null)
				{
					xwWriter.WriteStartElement("PreviousTransactionResult", GATEWAY_NAMESPACE);
					xwWriter.WriteElementString("StatusCode", GATEWAY_NAMESPACE, aszPreviousAnswer[0]);
					xwWriter.WriteElementString("Message", GATEWAY_NAMESPACE, aszPreviousAnswer[1]);
					xwWriter.WriteEndElement();
				}
				xwWriter.WriteEndElement();
				if (szCrossReference != null)
				{
					xwWriter.WriteStartElement("TransactionOutputData", GATEWAY_NAMESPACE);
					xwWriter.WriteAttributeString("CrossReference", szCrossReference);
					xwWriter.WriteStartElement("GatewayEntryPoints", GATEWAY_NAMESPACE);
					xwWriter.WriteStartElement("GatewayEntryPoint", GATEWAY_NAMESPACE);
					xwWriter.WriteAttributeString("EntryPointURL", m_szURL);
					xwWriter.WriteAttributeString("Metric", "100");
					xwWriter.WriteEndElement();
					xwWriter.WriteEndElement();
					xwWriter.WriteEndElement();
				}
				xwWriter.WriteEndDocument();
			}
			return Encoding.UTF8.GetString(msReply.ToArray());
		}
	}
}
