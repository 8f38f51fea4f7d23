// Stand-in for the clocking web service: an ASP.NET Core minimal API on loopback (--urls), kept in
// memory and seeded from seed.json beside it. Tokens are signed with the seed's key, so they stay
// valid when the service restarts; every api/ call but api/user/qr needs one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using ClockInOut.Models;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;

// Builds and runs the service. Build reads seed.json once. Each route then works on the seeded
// users and operators, or on a clockings list built from the seeded past clockings, which are
// dated back from today. A middleware step answers 401 to api/ paths whose bearer token matches no
// user's Id-plus-HMAC token. /token accepts either the plain password or its SHA-256 hex, and
// api/user/qr hands out that hex for a card code. Clock-in refuses with 409 while the operator has
// an open clocking. Clock-out closes a clocking by ClockingID and stores whole minutes. Status
// lists closed clockings from a start day picked by dateFilter, and any other dateFilter value
// lists none.
ClockingApi.ClockingService.Build(args).Run();

namespace ClockingApi
{
	public record Customer(int customerId, string name, bool isOBROVIO);
	public record User(string Id, string UserName, string Password, string CardCode, string FirstName, string LastName, string Email, Customer Customer);
	public record Operator(string OpsNumber, string OpsName);
	public record PastClocking(string OpsNumber, int DaysAgo, string Start, int Minutes);
	public record Seed(string TokenKey, User[] Users, Operator[] Operators, PastClocking[] Clockings);

	public static class ClockingService
	{
		public static WebApplication Build(string[] args)
		{
			var builder = WebApplication.CreateSlimBuilder(args);
			builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
			var app = builder.Build();
			var seed = JsonSerializer.Deserialize<Seed>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")));

			string Hex(byte[] bytes) => Convert.ToHexString(bytes).ToLowerInvariant();
			string PasswordHash(User user) => Hex(SHA256.HashData(Encoding.UTF8.GetBytes(user.Password)));
			string Token(User user) => user.Id + "." + Hex(HMACSHA256.HashData(Encoding.UTF8.GetBytes(seed.TokenKey), Encoding.UTF8.GetBytes(user.Id)));
			User Caller(HttpContext ctx)
			{
				string header = ctx.Request.Headers.Authorization;
				string token = header?.StartsWith("Bearer ") == true ? header.Substring(7) : null;
				return seed.Users.FirstOrDefault(u => Token(u) == token);
			}

			app.Use(async (ctx, next) =>
			{
				string path = ctx.Request.Path.Value;
				if (path.StartsWith("/api/") && path != "/api/user/qr" && Caller(ctx) == null)
					ctx.Response.StatusCode = 401;
				else
					await next(ctx);
			});

			app.MapPost("/token", async (HttpRequest request) =>
			{
				var form = await request.ReadFormAsync();
				var user = seed.Users.FirstOrDefault(u => u.UserName == form["UserName"]);
				if (form["grant_type"] != "password" || user == null || (form["Password"] != user.Password && form["Password"] != PasswordHash(user)))
					return Results.Json(new { error = "invalid_grant" }, statusCode: 400);
				return Results.Json(new { access_token = Token(user), user.FirstName, user.LastName, IsActive = true, amsUser = false, CheckInOut = true, user.UserName, user.Email });
			});

			app.MapPost("/api/user/qr", (JsonElement code) =>
			{
				var user = seed.Users.FirstOrDefault(u => code.ValueKind == JsonValueKind.String && u.CardCode == code.GetString());
				return user == null ? Results.NotFound() : Results.Json(new { QRtoken = user.CardCode, username = user.UserName, passwordHash = PasswordHash(user) });
			});

			app.MapPost("/api/user/username", (JsonElement login) =>
			{
				var user = seed.Users.FirstOrDefault(u => login.TryGetProperty("UserName", out var name) && u.UserName == name.GetString());
				return user == null ? Results.NotFound()
					: Results.Json(new { user.Id, user.Email, user.FirstName, user.LastName, IsActive = true, user.UserName, customerName = user.Customer.name, user.Customer });
			});

			app.MapPost("/api/user/idurl", (HttpContext ctx, string u) => Caller(ctx).Id == u ? Results.Ok() : Results.Unauthorized());

			// One open clocking per operator at most; CheckedOUT is null while it is open.
			var clockings = seed.Clockings.Select((c, i) =>
			{
				var checkIn = DateTime.Today.AddDays(-c.DaysAgo) + TimeSpan.Parse(c.Start);
				var op = seed.Operators.First(o => o.OpsNumber == c.OpsNumber);
				return new Clocking { ClockingID = i + 1, OpsNumber = op.OpsNumber, OpsName = op.OpsName, Status = Status.Out,
					CheckedIN = checkIn, CheckedOUT = checkIn.AddMinutes(c.Minutes), WorkedHrs = c.Minutes };
			}).ToList();
			Operator Find(string number) => seed.Operators.FirstOrDefault(o => o.OpsNumber == number);
			Clocking Open(string number) => clockings.FirstOrDefault(c => c.OpsNumber == number && c.CheckedOUT == null);
			IResult Error(int status, string message) => Results.Json(new ClockingData { Message = message }, statusCode: status);

			app.MapPost("/api/clocking/check", (string OpsNumber) =>
			{
				var op = Find(OpsNumber);
				if (op == null)
					return Error(404, "Operator not found");
				lock (clockings)
				{
					var now = DateTime.Now;
					var open = Open(op.OpsNumber);
					if (open != null)
						open.WorkedHrs = (int)(now - open.CheckedIN).TotalMinutes;
					return Results.Json(new ClockingData { OpsNumber = op.OpsNumber, OpsName = op.OpsName, ResDate = now, Clocking = open,
						Message = open == null ? op.OpsName + " is not clocked in." : null });
				}
			});

			app.MapPost("/api/clocking/in", (ClockingData data) =>
			{
				var op = Find(data.OpsNumber);
				if (op == null)
					return Error(404, "Operator not found");
				lock (clockings)
				{
					if (Open(op.OpsNumber) != null)
						return Error(409, op.OpsName + " is already clocked in.");
					var clocking = new Clocking { ClockingID = clockings.Count + 1, OpsNumber = op.OpsNumber, OpsName = op.OpsName, Status = Status.In, CheckedIN = data.ResDate };
					clockings.Add(clocking);
					return Results.Json(clocking);
				}
			});

			app.MapPost("/api/clocking/out", (ClockingData data) =>
			{
				lock (clockings)
				{
					var clocking = clockings.FirstOrDefault(c => c.ClockingID == data.Clocking?.ClockingID && c.CheckedOUT == null);
					if (clocking == null)
						return Error(400, "This clocking is not open.");
					clocking.CheckedOUT = data.ResDate;
					clocking.WorkedHrs = (int)(data.ResDate - clocking.CheckedIN).TotalMinutes;
					clocking.Status = Status.Out;
					return Results.Json(clocking);
				}
			});

			// dateFilter: 1 today, 2 last 7 days, 3 last 30 days, 4 current week from Monday, 5 current month.
			app.MapPost("/api/clocking/status", (string OpsNumber, int dateFilter) =>
			{
				var op = Find(OpsNumber);
				if (op == null)
					return Error(404, "Operator not found");
				var today = DateTime.Today;
				var from = dateFilter switch
				{
					1 => today,
					2 => today.AddDays(-7),
					3 => today.AddDays(-30),
					4 => today.AddDays(-(((int)today.DayOfWeek + 6) % 7)),
					5 => today.AddDays(1 - today.Day),
					_ => DateTime.MaxValue
				};
				lock (clockings)
					return Results.Json(new ClockingData { OpsNumber = op.OpsNumber, OpsName = op.OpsName, ResDate = DateTime.Now,
						Clockings = clockings.Where(c => c.OpsNumber == op.OpsNumber && c.CheckedOUT != null && c.CheckedIN >= from)
							.Select(c => new ClockingList { CheckedIN = c.CheckedIN, CheckedOUT = c.CheckedOUT, OperatorName = c.OpsName, OperatorNumber = c.OpsNumber, WorkedHrs = c.WorkedHrs })
							.ToList() });
			});

			return app;
		}
	}
}
