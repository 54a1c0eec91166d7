using System;
using System.Net;
using System.Net.Sockets;
using WeltaTia.PaymentSystem;
using WeltaTia.Stubs.Gateway;
using Xunit;

namespace WeltaTia.Tests
{
	/// <summary>
	/// Runs the 3-D Secure environment step against the gateway stand-in on a free loopback port.
	/// </summary>
	public class ThreeDSecureEnvironmentTests : IDisposable
	{
		private string m_szGatewayURL;
		private GatewayServer m_gsGatewayServer;

		public ThreeDSecureEnvironmentTests()
		{
			m_szGatewayURL = FreeLoopbackURL();
			m_gsGatewayServer = new GatewayServer(m_szGatewayURL);
			m_gsGatewayServer.Start();
		}

		public void Dispose()
		{
			m_gsGatewayServer.Stop();
		}

		/// <summary>
		/// Binding to port 0 lets the operating system pick a free port, which is read and then
		/// released. Nothing listens on the returned URL until a GatewayServer is started there,
		/// and the fallback and unanswered tests rely on that.
		/// </summary>
		private static string FreeLoopbackURL()
		{
			TcpListener tlListener = new TcpListener(IPAddress.Loopback, 0);
			int nPort;

			tlListener.Start();
			nPort = ((IPEndPoint) tlListener.LocalEndpoint).Port;
			tlListener.Stop();
			return "http://127.0.0.1:" + nPort + "/";
		}

		/// <summary>
		/// Entry points are left to each test, so each one decides where and in what order the
		/// request goes.
		/// </summary>
		private ThreeDSecureEnvironment NewTransaction(string szCrossReference)
		{
			ThreeDSecureEnvironment tdseTransaction = new ThreeDSecureEnvironment();

			tdseTransaction.MerchantAuthentication.MerchantID = "Merchant-1";
			tdseTransaction.MerchantAuthentication.Password = "secret";
			tdseTransaction.ThreeDSecureEnvironmentData.CrossReference = szCrossReference;
			tdseTransaction.ThreeDSecureEnvironmentData.MethodData = "method-data";
			return tdseTransaction;
		}

		[Fact]
		public void GoodRequestGivesStatus3WithTheCrossReferenceAndEntryPointBack()
		{
			ThreeDSecureEnvironment tdseTransaction = NewTransaction("CR-good");

			tdseTransaction.RequestGatewayEntryPoints.Add(m_szGatewayURL, 100, 1);

			Assert.True(tdseTransaction.ProcessTransaction());
			Assert.Equal(3, tdseTransaction.ThreeDSecureEnvironmentResult.StatusCode);
			Assert.Equal("3-D Secure authentication required (method data received)", tdseTransaction.ThreeDSecureEnvironmentResult.Message);
			Assert.False(tdseTransaction.ThreeDSecureEnvironmentResult.AuthorisationAttempted.Value);
			Assert.Null(tdseTransaction.ThreeDSecureEnvironmentResult.ErrorMessages);
			Assert.Null(tdseTransaction.ThreeDSecureEnvironmentResult.PreviousTransactionResult);
			Assert.Equal("CR-good", tdseTransaction.TransactionOutputData.CrossReference);
			Assert.Equal(1, tdseTransaction.TransactionOutputData.GatewayEntryPoints.Count);
			Assert.Equal(m_szGatewayURL, tdseTransaction.TransactionOutputData.GatewayEntryPoints[0].EntryPointURL);
			Assert.Equal(100, tdseTransaction.TransactionOutputData.GatewayEntryPoints[0].Metric);
		}

		[Fact]
		public void EmptyCrossReferenceGivesStatus30WithItsDetail()
		{
			ThreeDSecureEnvironment tdseTransaction = NewTransaction("");

			tdseTransaction.RequestGatewayEntryPoints.Add(m_szGatewayURL, 100, 1);

			Assert.True(tdseTransaction.ProcessTransaction());
			Assert.Equal(30, tdseTransaction.ThreeDSecureEnvironmentResult.StatusCode);
			Assert.Equal(1, tdseTransaction.ThreeDSecureEnvironmentResult.ErrorMessages.Count);
			Assert.Equal("CrossReference is missing", tdseTransaction.ThreeDSecureEnvironmentResult.ErrorMessages[0]);
			Assert.False(tdseTransaction.ThreeDSecureEnvironmentResult.AuthorisationAttempted.HasValue);
			Assert.Null(tdseTransaction.TransactionOutputData.CrossReference);
			// The reply has no TransactionOutputData, and the list is created only when at least
			// one entry point is read, so it is null.
			Assert.Null(tdseTransaction.TransactionOutputData.GatewayEntryPoints);
		}

		[Fact]
		public void SameCrossReferenceTwiceGivesStatus20WithThePreviousResult()
		{
			ThreeDSecureEnvironment tdseFirst = NewTransaction("CR-twice");
			ThreeDSecureEnvironment tdseSecond = NewTransaction("CR-twice");

			tdseFirst.RequestGatewayEntryPoints.Add(m_szGatewayURL, 100, 1);
			tdseSecond.RequestGatewayEntryPoints.Add(m_szGatewayURL, 100, 1);
			// Removing the method data changes the message that a fresh answer would carry. The
			// replayed "(method data received)" message therefore proves the first answer was
			// stored and returned.
			tdseSecond.ThreeDSecureEnvironmentData.MethodData = null;

			Assert.True(tdseFirst.ProcessTransaction());
			Assert.True(tdseSecond.ProcessTransaction());
			Assert.Equal(20, tdseSecond.ThreeDSecureEnvironmentResult.StatusCode);
			Assert.Equal(3, tdseSecond.ThreeDSecureEnvironmentResult.PreviousTransactionResult.StatusCode);
			Assert.Equal("3-D Secure authentication required (method data received)", tdseSecond.ThreeDSecureEnvironmentResult.PreviousTransactionResult.Message);
		}

		[Fact]
		public void LowerMetricEntryPointWithNothingListeningFallsThroughToTheNext()
		{
			ThreeDSecureEnvironment tdseTransaction = NewTransaction("CR-fallback");

			// Sorting by metric puts the dead URL first, at 100. Both of its attempts fail, and
			// then the live server at 200 answers with status 3.
			tdseTransaction.RequestGatewayEntryPoints.Add(m_szGatewayURL, 200, 1);
			tdseTransaction.RequestGatewayEntryPoints.Add(FreeLoopbackURL(), 100, 2);

			Assert.True(tdseTransaction.ProcessTransaction());
			Assert.Equal(3, tdseTransaction.ThreeDSecureEnvironmentResult.StatusCode);
			// ProcessTransaction clears LastException at the start and sets it only when no entry
			// point answers, so the earlier failures leave it null.
			Assert.Null(tdseTransaction.LastException);
		}

		[Fact]
		public void EntryPointWithTheLowerMetricIsTriedFirst()
		{
			string szOtherGatewayURL = FreeLoopbackURL();
			GatewayServer gsOtherGatewayServer = new GatewayServer(szOtherGatewayURL);
			ThreeDSecureEnvironment tdseTransaction = NewTransaction("CR-order");
			ThreeDSecureEnvironment tdseRepeat = NewTransaction("CR-order");

			gsOtherGatewayServer.Start();
			try
			{
				tdseTransaction.RequestGatewayEntryPoints.Add(m_szGatewayURL, 200, 1);
				// The other server has the lower metric, so the first transaction should reach it.
				// The repeat then gets status 20 from it only if it already saw "CR-order";
				// otherwise it would answer 3.
				tdseTransaction.RequestGatewayEntryPoints.Add(szOtherGatewayURL, 100, 1);
				tdseRepeat.RequestGatewayEntryPoints.Add(szOtherGatewayURL, 100, 1);

				Assert.True(tdseTransaction.ProcessTransaction());
				Assert.True(tdseRepeat.ProcessTransaction());
				Assert.Equal(20, tdseRepeat.ThreeDSecureEnvironmentResult.StatusCode);
			}
			finally
			{
				// The extra server is stopped in finally, so its listener closes even when an
				// assertion throws.
				gsOtherGatewayServer.Stop();
			}
		}

		[Fact]
		public void NoEntryPointAnsweringReturnsFalseWithLastException()
		{
			ThreeDSecureEnvironment tdseTransaction = NewTransaction("CR-unanswered");

			// Nothing listens on this port, so no attempt returns a status code and
			// ProcessTransaction returns false.
			tdseTransaction.RequestGatewayEntryPoints.Add(FreeLoopbackURL(), 100, 1);

			Assert.False(tdseTransaction.ProcessTransaction());
			Assert.NotNull(tdseTransaction.LastException);
			// After a failure both results are null, so callers must check the return value before
			// reading them.
			Assert.Null(tdseTransaction.ThreeDSecureEnvironmentResult);
			Assert.Null(tdseTransaction.TransactionOutputData);
		}
	}
}
