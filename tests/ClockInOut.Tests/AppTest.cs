using System;
using System.IO;
using System.Linq;
using AndroidHost;
using ClockingApi;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;

namespace ClockInOut.Tests
{
	/// <summary>
	/// A fresh service stand-in on a free loopback port, the app pointed at it, and an empty data folder.
	/// </summary>
	public abstract class AppTest : IDisposable
	{
		protected readonly string Data = Directory.CreateTempSubdirectory().FullName;
		readonly WebApplication api = ClockingService.Build(new[] { "--urls", "http://127.0.0.1:0" });

		protected AppTest()
		{
			api.Start();
			Environment.SetEnvironmentVariable("CLOCKING_API_URL", api.Urls.First());
		}

		/// <summary>Starts the app and logs in with typed credentials; returns the screen.</summary>
		protected string LogIn(string user, string password)
		{
			Phone.Start(Data);
			Phone.Do("type txtLoginUser " + user);
			Phone.Do("type txtPassword " + password);
			return Phone.Do("tap btnLogin");
		}

		public void Dispose() => api.StopAsync().Wait();
	}
}
