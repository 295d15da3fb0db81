/*
 * Entry point of the job service. It loads the install config, builds a generic host with a SQLite
 * context, the HTTP helpers and a Quartz schedule, and creates the tables before running the host.
 * CreateHost only builds the host, so callers such as the tests can add data before they start it.
 */
using log4net;
using log4net.Config;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using QQBot.DB;
using QQBot.Entities.Config;
using QQBot.Utils;
using Quartz;

namespace QQBot.Job
{
    public class Program
    {
        public static void Main()
        {
            var config = XmlSerializerManager.deserialize_from_xml();
            if (config == null)
            {
                Console.WriteLine($"没有安装配置文件{XmlSerializerManager.installConfigPath}");
                return;
            }
            CreateHost(config).Run();
        }

        //建日志库和表，启动时和每小时检查Cookie
        public static IHost CreateHost(InstallConfig config)
        {
            BasicConfigurator.Configure(LogManager.CreateRepository("NETCoreRepository"));
            // JDHttpHelper.userInfoUrl is static and shared by the whole process, so an empty
            // setting keeps its built-in default.
            if (!string.IsNullOrEmpty(config.JDUserInfoUrl))
            {
                JDHttpHelper.userInfoUrl = config.JDUserInfoUrl;
            }
            var host = Host.CreateDefaultBuilder().ConfigureServices(services => services
                .AddDbContext<QQBotDbContext>(n => n.UseSqlite(config.ConnectionString))
                .AddSingleton(new GoCQHttpHelper { url = config.GoCQHttpUrl })
                .AddSingleton<JDScriptsTask>()
                .AddSingleton<QLHttpHelper>()
                .AddQuartz(q => q.ScheduleJob<CheckCookieJob>(t => t.StartNow().WithSimpleSchedule(s => s.WithIntervalInHours(1).RepeatForever())))
                .AddQuartzHostedService()).Build();
            using var scope = host.Services.CreateScope();
            // The tables are created when the host is built rather than when it starts, so rows
            // can be added before the first scheduled run. The scope is disposed when the method
            // returns.
            scope.ServiceProvider.GetRequiredService<QQBotDbContext>().Database.EnsureCreated();
            return host;
        }
    }
}
