/*
 * Builds the RestSharp client for MainActivity, using CLOCKING_API_URL when set, otherwise a
 * built-in default address.
 */
using System;
using ClockInOut.Droid.Models;
using RestSharp;
using ClockInOut.Models;

namespace ClockInOut.Droid.Helpers
{
    public class API
    {
        public static RestClient GetClient()
        {
            var client = new RestClient(Environment.GetEnvironmentVariable("CLOCKING_API_URL") ?? "https://clocking-api.example");
            return client;
        }
    }
}
