using WeltaTia.PaymentSystem;

namespace WeltaTia.Common
{
	/// <summary>
	/// Helpers shared by the SOAP request building and the reading of the gateway's reply.
	/// </summary>
	internal static class SharedFunctions
	{
		public static bool IsStringNullOrEmpty(string szString)
		{
			return ((szString == null) || (szString == ""));
		}

		/// <summary>
		/// Replaces the characters that XML reserves with their entities. The ampersand goes first,
		/// so the entities added afterwards are not escaped again.
		/// </summary>
		public static string ReplaceCharsInStringWithEntities(string szString)
		{
			if (szString == null)
			{
				return null;
			}
			return szString.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&apos;");
		}

		public static StringList GetStringListFromCharSeparatedString(string szString, char cSeparator)
		{
			StringList lszStringList = new StringList();
			string[] aszParts = szString.Split(cSeparator);
			int i;

			for (i = 0; i < aszParts.Length; i++)
			{
				lszStringList.Add(aszParts[i]);
			}
			return lszStringList;
		}

		/// <summary>
		/// "Name[2]" gives "Name" and 2. A name without brackets is given back as it is, with
		/// index 0.
		/// </summary>
		public static string GetArrayNameAndIndex(string szName, out int nIndex)
		{
			int nOpenBracket = szName.IndexOf('[');

			nIndex = 0;
			if ((nOpenBracket < 0) || !szName.EndsWith("]"))
			{
				return szName;
			}
			nIndex = int.Parse(szName.Substring(nOpenBracket + 1, szName.Length - nOpenBracket - 2));
			return szName.Substring(0, nOpenBracket);
		}

		/// <summary>
		/// Adds the authorisation flag and the previous transaction's result, each where the reply
		/// holds it, to the status, message and errors already read.
		/// </summary>
		public static PaymentMessageGatewayOutput GetPaymentMessageGatewayOutput(XmlTag xtTag, string szGatewayOutputXMLPath, GatewayOutput goGatewayOutput)
		{
			PaymentMessageGatewayOutput pmgoPaymentMessageGatewayOutput = new PaymentMessageGatewayOutput();
			NullableBool boAuthorisationAttempted = new NullableBool();
			PreviousTransactionResult ptrPreviousTransactionResult = null;
			string szValue;
			bool boValue;
			int nStatusCode;

			if (xtTag.GetStringValue(szGatewayOutputXMLPath + ".AuthorisationAttempted", out szValue) && bool.TryParse(szValue, out boValue))
			{
				boAuthorisationAttempted.Value = boValue;
			}
			if (xtTag.GetIntegerValue(szGatewayOutputXMLPath + ".PreviousTransactionResult.StatusCode", out nStatusCode))
			{
				xtTag.GetStringValue(szGatewayOutputXMLPath + ".PreviousTransactionResult.Message", out szValue);
				ptrPreviousTransactionResult = new PreviousTransactionResult(nStatusCode, szValue);
			}
			pmgoPaymentMessageGatewayOutput.Initialise(goGatewayOutput.StatusCode, goGatewayOutput.Message, boAuthorisationAttempted, ptrPreviousTransactionResult, goGatewayOutput.ErrorMessages);
			return pmgoPaymentMessageGatewayOutput;
		}

		public static TransactionOutputData GetTransactionOutputData(XmlTag xtTag, GatewayEntryPointList lgepGatewayEntryPoints)
		{
			string szCrossReference;

			xtTag.GetStringValue("TransactionOutputData.CrossReference", out szCrossReference);
			return new TransactionOutputData(szCrossReference, lgepGatewayEntryPoints);
		}
	}
}
