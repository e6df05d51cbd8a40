// Stand-in for the cloud services (storage, metadata, assets, presentation, profiles, surveys,
// assessments, keys, token endpoint): the console entry that serves them on a loopback port.
using System;
using System.Diagnostics;
using System.Threading;

namespace CloudServices.StandIn
{
	public static class Program
	{
		/// <summary>
		/// Usage: CloudServices.StandIn.exe [port]. Port 0 or none picks a free one. Prints the base URL,
		/// then serves until killed or until its standard input closes. An input that ends within the
		/// first second (a background job's /dev/null) is no controller: it then serves until killed.
		/// </summary>
		public static int Main(string[] args)
		{
			var port = 0;
			if (args.Length > 0 && !int.TryParse(args[0], out port))
			{
				Console.Error.WriteLine("usage: CloudServices.StandIn.exe [port]");
				return 2;
			}

			using var server = StandInServer.Start(port);
			Console.WriteLine(server.BaseUrl);
			var started = Stopwatch.StartNew();
			while (Console.In.ReadLine() != null)
			{
			}
			if (started.Elapsed < TimeSpan.FromSeconds(1))
			{
				Thread.Sleep(Timeout.Infinite);
			}
			return 0;
		}
	}
}
