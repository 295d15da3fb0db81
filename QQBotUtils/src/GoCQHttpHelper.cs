/*
 * Posts QQ messages to the go-cqhttp HTTP API at the base url set when the helper is registered.
 */
using System.Net.Http.Json;

namespace QQBot.Utils
{
    //go-cqhttp的HTTP API
    public class GoCQHttpHelper
    {
        private readonly HttpClient client = new();
        public string url;

        //有群号发群消息，否则私聊
        public void Send(string message, long? group, long? qq)
        {
            // The call blocks on .Result, and a non-success status throws HttpRequestException.
            client.PostAsJsonAsync($"{url}/send_{(group.HasValue ? "group" : "private")}_msg", new { group_id = group, user_id = qq, message }).Result.EnsureSuccessStatusCode();
        }
    }
}
