/*
 * One Qinglong env entry, bound by field name from the open API's JSON.
 */
namespace QQBot.Entities.Model
{
    //青龙环境变量
    public class QLEnv
    {
        public string _id { get; set; }
        public string value { get; set; }
    }
}
