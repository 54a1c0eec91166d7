/*
 * Sends one 3-D Secure environment request built from five command-line arguments and prints what
 * the gateway answers. A wrong argument count exits with 2, before any request is built. A failed
 * transaction prints LastException's message and exits with 1. On success it prints the status and
 * message, then each optional part of the reply only where the reply carries it, and exits with 0.
 */
using System;

using WeltaTia.PaymentSystem;

namespace WeltaTia.Example
{
	/// <summary>
	/// Runs the 3-D Secure environment step against one gateway entry point and prints the reply.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] aszArgs)
		{
			ThreeDSecureEnvironment tdseTransaction = new ThreeDSecureEnvironment();
			ThreeDSecureEnvironmentResult tdserResult;
			TransactionOutputData todOutputData;
			int i;

			if (aszArgs.Length != 5)
			{
				Console.Error.WriteLine("Usage: Example <gateway URL> <merchant ID> <password> <cross reference> <method data>");
				return 2;
			}
			// The second and third arguments of this Add are 100 and 1, so the request has one
			// entry point.
			tdseTransaction.RequestGatewayEntryPoints.Add(aszArgs[0], 100, 1);
			tdseTransaction.MerchantAuthentication.MerchantID = aszArgs[1];
			tdseTransaction.MerchantAuthentication.Password = aszArgs[2];
			tdseTransaction.ThreeDSecureEnvironmentData.CrossReference = aszArgs[3];
			tdseTransaction.ThreeDSecureEnvironmentData.MethodData = aszArgs[4];

			// A false result means no entry point replied with an integer StatusCode, and then
			// LastException is set while both outputs are null.
			if (!tdseTransaction.ProcessTransaction())
			{
				Console.WriteLine("Failed: " + tdseTransaction.LastException.Message);
				return 1;
			}

			tdserResult = tdseTransaction.ThreeDSecureEnvironmentResult;
			Console.WriteLine("StatusCode: " + tdserResult.StatusCode);
			Console.WriteLine("Message: " + tdserResult.Message);
			// ErrorMessages is null, not empty, when the reply holds no error details, so the null
			// check keeps the loop from throwing.
			for (i = 0; (tdserResult.ErrorMessages != null) && (i < tdserResult.ErrorMessages.Count); i++)
			{
				Console.WriteLine("Error: " + tdserResult.ErrorMessages[i]);
			}
			// Reading Value of an unset NullableBool throws "Object has no value", so HasValue is
			// checked first.
			if (tdserResult.AuthorisationAttempted.HasValue)
			{
				Console.WriteLine("AuthorisationAttempted: " + tdserResult.AuthorisationAttempted.Value);
			}
			if (tdserResult.PreviousTransactionResult != null)
			{
				Console.WriteLine("PreviousTransactionResult: " + tdserResult.PreviousTransactionResult.StatusCode + " " + tdserResult.PreviousTransactionResult.Message);
			}

			todOutputData = tdseTransaction.TransactionOutputData;
			if (todOutputData.CrossReference != null)
			{
				Console.WriteLine("CrossReference: " + todOutputData.CrossReference);
			}
			// GatewayEntryPoints is null when the reply lists no entry points, so the loop checks
			// for null before it reads Count.
			for (i = 0; (todOutputData.GatewayEntryPoints != null) && (i < todOutputData.GatewayEntryPoints.Count); i++)
			{
				Console.WriteLine("GatewayEntryPoint: " + todOutputData.GatewayEntryPoints[i].EntryPointURL + " metric " + todOutputData.GatewayEntryPoints[i].Metric);
			}
			return 0;
		}
	}
}
