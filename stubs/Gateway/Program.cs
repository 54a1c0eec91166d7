// The console start of the payment gateway stand-in (see GatewayServer.cs). It serves on the
// loopback URL given as its argument until it is stopped.
using System;
using System.Threading;

namespace WeltaTia.Stubs.Gateway
{
	public static class Program
	{
		public static int Main(string[] aszArgs)
		{
			GatewayServer gsServer;

			if (aszArgs.Length != 1)
			{
				Console.Error.WriteLine("Usage: Gateway http://127.0.0.1:5080/");
				return 1;
			}
			gsServer = new GatewayServer(aszArgs[0]);
			gsServer.Start();
			Console.WriteLine("Payment gateway stand-in listening on " + aszArgs[0]);
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}
	}
}
