/*
 * Holds bot settings as a persisted entity, inheriting any shared members from BaseModel.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QQBot.Entities.Model
{
    /// <summary>
    /// Maps the entity to table t_SystemConfig rather than a table named after the class.
    /// </summary>
    [Table("t_SystemConfig")]
    public class SystemConfig : BaseModel
    {
        //是否同意加好友
        public bool agree_friend { get; set; }

        //user agent
        public string ua { get; set; }

        //群列表
        public string Groups { get; set; }
    }
}
