/*
 * Calls the Qinglong open API. Each request first gets a bearer token with the panel's client
 * credentials and then sends the call. On failure the token request and the call are retried
 * together.
 */
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using QQBot.Entities.Model;

namespace QQBot.Utils
{
    //青龙开放API，tries为每次调用的尝试次数
    public class QLHttpHelper
    {
        private readonly HttpClient client = new();

        public QLEnvResult GetCookies(QLConfig config, int tries)
        {
            // The body is read after Send returns, so reading it is outside the retry loop.
            return Send(config, tries, HttpMethod.Get, "/open/envs?searchValue=JD_COOKIE", null).Content.ReadFromJsonAsync<QLEnvResult>().Result;
        }

        public void DeleteEnv(QLConfig config, List<string> ids, int tries)
        {
            Send(config, tries, HttpMethod.Delete, "/open/envs", JsonContent.Create(ids));
        }

        //先取token再请求，失败重试
        private HttpResponseMessage Send(QLConfig config, int tries, HttpMethod method, string path, HttpContent content)
        {
            // With tries=3, failures on attempts 1 and 2 are swallowed and the third failure is
            // rethrown. A tries value of 1 or less rethrows the first failure.
            for (var i = 1; ; i++)
            {
                try
                {
                    var auth = client.GetFromJsonAsync<JsonNode>($"{config.Url}/open/auth/token?client_id={config.ClientId}&client_secret={config.ClientSecret}").Result;
                    HttpRequestMessage request = new(method, config.Url + path) { Content = content };
                    request.Headers.Authorization = new("Bearer", auth["data"]["token"].ToString());
                    return client.Send(request).EnsureSuccessStatusCode();
                }
                catch when (i < tries)
                {
                }
            }
        }
    }
}
