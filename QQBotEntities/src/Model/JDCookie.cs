/*
 * A stored JD account cookie with its owner's QQ, plus the profile fields that
 * JDHttpHelper.CheckCookie fills from the user-info response.
 */
namespace QQBot.Entities.Model
{
    //京东Cookie，ContainerId为所属青龙的Id
    public class JDCookie : BaseModel
    {
        public string PTKey { get; set; }
        public bool Available { get; set; }
        public int ContainerId { get; set; }
        public long QQ { get; set; }
        public string nickname { get; set; }
        public string beanNum { get; set; }
        public string levelName { get; set; }
        public string userLevel { get; set; }
    }
}
