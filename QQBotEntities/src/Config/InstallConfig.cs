/*
 * Install settings read at startup: the SQLite connection string, the go-cqhttp base URL and the
 * JD user-info URL.
 */
namespace QQBot.Entities.Config
{
    //安装配置，京东用户信息接口为空则用京东的
    public class InstallConfig
    {
        public string ConnectionString { get; set; }
        public string GoCQHttpUrl { get; set; }
        public string JDUserInfoUrl { get; set; }
    }
}
