/*
 * Base class for JDCookie and QLConfig, the stored entities that share the integer Id.
 */
namespace QQBot.Entities.Model
{
    public class BaseModel
    {
        //主键，数据库自增
        public int Id { get; set; }
    }
}
