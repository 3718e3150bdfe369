// Stands in for RestClient.GetQ2PreCorrectionClient (RestClient library), which no registry serves
// here: logs in for a bearer token, then reads the Q2 pre-corrections as JSON over HTTP.
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RestClient
{
    /// <summary>
    /// Client of the web service that calculates the Q2 pre-corrections from the history of the
    /// tests. GetToken logs in; the requests after it carry the token.
    /// </summary>
    public class GetQ2PreCorrectionClient
    {
        private readonly HttpClient httpClient;
        private string token;

        /// <summary>
        /// The relative URLs of the requests are resolved against baseUrl.
        /// </summary>
        public GetQ2PreCorrectionClient(string baseUrl)
        {
            httpClient = new HttpClient();
            if (!string.IsNullOrEmpty(baseUrl))
                httpClient.BaseAddress = new Uri(baseUrl.EndsWith("/") ? baseUrl : baseUrl + "/");
        }

        /// <summary>
        /// Logs in at loginUrl with the user's name and password (posted as JSON) and keeps the
        /// token of the answer: the "token" or "access_token" of a JSON object, or the answer's
        /// whole text. A refused login throws.
        /// </summary>
        public async Task GetToken(string userName, string password, string loginUrl)
        {
            string body = JsonConvert.SerializeObject(new { userName = userName, password = password });
            using (HttpResponseMessage response = await httpClient.PostAsync(loginUrl,
                new StringContent(body, Encoding.UTF8, "application/json")).ConfigureAwait(false))
            {
                response.EnsureSuccessStatusCode();
                string text = (await response.Content.ReadAsStringAsync().ConfigureAwait(false)).Trim();
                string value = text;
                if (text.StartsWith("{"))
                {
                    JObject json = JObject.Parse(text);
                    JToken t = json["token"] ?? json["Token"] ?? json["access_token"] ?? json["accessToken"];
                    if (t != null)
                        value = t.ToString();
                }
                else if (text.StartsWith("\""))
                {
                    value = JsonConvert.DeserializeObject<string>(text);
                }
                token = value;
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
            }
        }

        /// <summary>
        /// Reads the pre-corrections at the URL (relative to the base URL); null when the service
        /// answers with no body. A failed request throws.
        /// </summary>
        public async Task<Q2PreCorrection> GetQ2Correction(string relativeUrl)
        {
            using (HttpResponseMessage response = await httpClient.GetAsync(relativeUrl.TrimStart('/')).ConfigureAwait(false))
            {
                response.EnsureSuccessStatusCode();
                string text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                return string.IsNullOrWhiteSpace(text) ? null : JsonConvert.DeserializeObject<Q2PreCorrection>(text);
            }
        }
    }
}
