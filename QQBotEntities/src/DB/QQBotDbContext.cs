/*
 * EF Core context whose three tables hold JD cookies, Qinglong panel credentials and SystemConfig
 * rows. Program.CreateHost registers it on SQLite and creates the tables when it builds the host.
 */
using Microsoft.EntityFrameworkCore;
using QQBot.Entities.Model;

namespace QQBot.DB
{
    public class QQBotDbContext : DbContext
    {
        public QQBotDbContext(DbContextOptions<QQBotDbContext> options) : base(options)
        {
        }

        public DbSet<JDCookie> JDCookies { get; set; }
        public DbSet<QLConfig> QLConfigs { get; set; }
        public DbSet<SystemConfig> SystemConfigs { get; set; }
    }
}
