/*
 * A stored Qinglong panel. QLHttpHelper uses its Url, ClientId and ClientSecret to get tokens.
 */
namespace QQBot.Entities.Model
{
    //青龙面板及其开放API凭据
    public class QLConfig : BaseModel
    {
        public string Url { get; set; }
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
    }
}
