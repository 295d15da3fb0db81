/*
 * The response body of the Qinglong env list call, read by QLHttpHelper.GetCookies.
 */
namespace QQBot.Entities.Model
{
    //青龙环境变量列表
    public class QLEnvResult
    {
        public List<QLEnv> data { get; set; }
    }
}
