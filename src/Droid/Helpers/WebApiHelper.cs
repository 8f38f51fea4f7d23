/*
 * Sends an authenticated JSON request to the clocking service and packs the answer into an
 * HttpClientResponse. Post chooses GET or POST from its HttpMethod argument and resolves the
 * method path against the service address. It attaches the bearer token that login stored through
 * LocalData, and when data is given it serializes it with Json.NET as the POST body. The response
 * body is read as text whatever the status, so callers check isOK before they use Content.
 */
using ClockInOut.Droid.Models;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace ClockInOut.Droid.Helpers
{
    public class WebApiHelper
    {
            public class HttpClientResponse
            {
                public bool isOK { get; set; }
                public string Content { get; set; }
                /// <summary>
                /// Holds the enum name from HttpStatusCode.ToString, such as OK or NotFound.
                /// </summary>
                public string StatusCode { get; set; }
            }

            /// <summary>
            /// MainActivity reaches this nested enum through its using static import of
            /// WebApiHelper.
            /// </summary>
            public enum HttpMethod
            {
                Get,
                Post,
                Put,
                Delete
            }

            // CLOCKING_API_URL, when set, replaces the service address.
            private static string url => Environment.GetEnvironmentVariable("CLOCKING_API_URL") ?? "https://clocking-api.example";

            public async Task<HttpClientResponse> Post(string method, object data, HttpMethod httpmethod)
            {
                HttpResponseMessage response = null;

                HttpClientResponse responseClient = new HttpClientResponse();
                // A new HttpClient is built for each call and disposed when the request finishes.
                using (var http = new HttpClient())
                {

                    http.BaseAddress = new Uri(url);
                    http.DefaultRequestHeaders.Accept.Clear();
                    http.DefaultRequestHeaders.Accept.Add( new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                   http.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", LocalData.GetToken());
                    switch (httpmethod)
                    {
                        case HttpMethod.Get:
                            response = await http.GetAsync(method);
                            break;
                        case HttpMethod.Post:
                            // With no data the POST has no body. MainActivity's idurl call uses
                            // this form and sends its user id in the query string instead.
                            if (data != null)
                            {
                                var dataContent = new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json");
                                response = await http.PostAsync(method, dataContent);
                            }
                            else
                            {
                                response = await http.PostAsync(method, null);
                            }
                            break;
                    }
                    string content = response.Content.ReadAsStringAsync().Result;
                    responseClient.Content = content;
                    responseClient.isOK = response.IsSuccessStatusCode;
                    responseClient.StatusCode = response.StatusCode.ToString();
                   
                }
                return responseClient;
            }
    }
}
