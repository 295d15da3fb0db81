// 替身：本机代替京东、青龙和go-cqhttp，数据取自data.json
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Mvc;

var data = JsonNode.Parse(File.ReadAllText(AppContext.BaseDirectory + "data.json"));
var envs = data["envs"].AsArray();
var app = WebApplication.Create(args);

//京东：未登录的pt_key无账号信息
app.MapGet("/user_new/info/GetJDUserInfoUnion", (HttpRequest request) =>
{
    var account = data["accounts"][request.Cookies["pt_key"] ?? ""];
    return new { retcode = account == null ? "1001" : "0", data = new { userInfo = new { baseInfo = account }, assetInfo = account } };
});

//青龙
app.MapGet("/open/auth/token", (string client_id, string client_secret) =>
    client_id == (string)data["clientId"] && client_secret == (string)data["clientSecret"] ? Results.Json(new { data = new { token = Guid.NewGuid() } }) : Results.Unauthorized());
// Unlike Qinglong, this stub ignores the bearer token and the searchValue filter and always
// returns every env.
app.MapGet("/open/envs", () => new { data = envs });
app.MapDelete("/open/envs", ([FromBody] string[] ids) => envs.RemoveAll(n => ids.Contains((string)n["_id"])));

//go-cqhttp：打印消息
app.MapPost("/{api}", (string api, JsonObject body) => Console.WriteLine($"{api} {body["group_id"] ?? body["user_id"]}: {body["message"]}"));

app.Run("http://127.0.0.1:5700");
