/*
 * Checks a JD cookie against the user-info endpoint and maps the account's profile into a new
 * JDCookie.
 */
using System.Text.Json.Nodes;
using QQBot.Entities.Model;

namespace QQBot.Utils
{
    //京东接口
    public static class JDHttpHelper
    {
        /// <summary>
        /// Program.CreateHost overwrites this when the install config names another URL, such as
        /// the stub used in the tests.
        /// </summary>
        public static string userInfoUrl = "https://me-api.jd.com/user_new/info/GetJDUserInfoUnion";
        private static readonly HttpClient client = new();

        //检查Cookie，登录已过期返回NULL
        public static JDCookie CheckCookie(string cookie)
        {
            HttpRequestMessage request = new(HttpMethod.Get, userInfoUrl);
            request.Headers.Add("Cookie", cookie);
            var json = JsonNode.Parse(client.Send(request).Content.ReadAsStream());
            if (json["retcode"].ToString() != "0")
            {
                return null;
            }
            var info = json["data"]["userInfo"]["baseInfo"];
            // Only the four profile fields are set here. Id, PTKey, ContainerId and QQ keep their
            // default values.
            return new() { nickname = info["nickname"].ToString(), levelName = info["levelName"].ToString(), userLevel = info["userLevel"].ToString(), beanNum = json["data"]["assetInfo"]["beanNum"].ToString() };
        }
    }
}
