/*
 * Tests the install config round trip and a full startup cookie check. The check runs against the
 * local stub, which stands in for JD, Qinglong and go-cqhttp on one port.
 */
using System.Diagnostics;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using QQBot.DB;
using QQBot.Entities.Config;
using QQBot.Entities.Model;
using QQBot.Job;
using QQBot.Utils;
using Xunit;

namespace QQBot.Tests
{
    public class QQBotTest
    {
        [Fact]
        public void SavesAndLoadsInstallConfig()
        {
            // A fresh temp name with .xml appended names no existing file, so loading must give
            // null.
            XmlSerializerManager.installConfigPath = Path.GetTempFileName() + ".xml";
            Assert.Null(XmlSerializerManager.deserialize_from_xml());

            XmlSerializerManager.serialize_to_xml(new InstallConfig { ConnectionString = "a", GoCQHttpUrl = "b", JDUserInfoUrl = "c" });
            var config = XmlSerializerManager.deserialize_from_xml();
            Assert.Equal("a b c", $"{config.ConnectionString} {config.GoCQHttpUrl} {config.JDUserInfoUrl}");
        }

        [Fact]
        public void ChecksTheCookiesOfEachPanelAtStart()
        {
            // The stub project sits four directories above the test output folder. Its output is
            // captured to see when it listens and what it sends.
            var stub = Process.Start(new ProcessStartInfo("dotnet", $"run --project {AppContext.BaseDirectory}../../../../stubs") { RedirectStandardOutput = true });
            var output = "";
            stub.OutputDataReceived += (_, e) => output += e.Data + "\n";
            stub.BeginOutputReadLine();
            QLConfig panel = new() { Url = "http://127.0.0.1:5700", ClientId = "qqbot", ClientSecret = "qqbot-secret" };
            try
            {
                // Waits up to two minutes for the stub's startup log line before the host calls
                // the stub.
                SpinWait.SpinUntil(() => output.Contains("Now listening"), 120000);
                var host = Program.CreateHost(new() { ConnectionString = $"Data Source={Path.GetTempFileName()}", GoCQHttpUrl = panel.Url, JDUserInfoUrl = panel.Url + "/user_new/info/GetJDUserInfoUnion" });
                var db = host.Services.CreateScope().ServiceProvider.GetRequiredService<QQBotDbContext>();
                // The panel is saved first so that its auto-increment Id is known when the
                // cookies' ContainerId is set.
                db.Add(panel);
                db.SaveChanges();
                db.AddRange(new JDCookie { PTKey = "live", Available = true, ContainerId = panel.Id },
                    new JDCookie { PTKey = "expired", Available = true, ContainerId = panel.Id, QQ = 123456 },
                    new JDCookie { PTKey = "old", Available = true, ContainerId = panel.Id });
                db.SaveChanges();

                host.Start();
                // Polls every 100 ms, for up to a minute, until the scheduled check leaves exactly
                // one cookie available. AsNoTracking makes each read come from the database rather
                // than from the context's tracked entities.
                SpinWait.SpinUntil(() => { Thread.Sleep(100); return db.JDCookies.AsNoTracking().Count(n => n.Available) == 1; }, 60000);
                var live = db.JDCookies.AsNoTracking().Single(n => n.Available);
                Assert.Equal("jd_live 520 金牌会员 105", $"{live.nickname} {live.beanNum} {live.levelName} {live.userLevel}");
                Assert.Equal("pt_key=live;pt_pin=jd_live;", Assert.Single(new QLHttpHelper().GetCookies(panel, 1).data).value);
            }
            finally
            {
                stub.Kill(true);
                stub.WaitForExit();
            }
            // This is read after the stub exits, so its output is complete. The output must hold
            // exactly one send line, a private message to the cookie owner with QQ 123456.
            Assert.StartsWith("send_private_msg 123456: ", Assert.Single(output.Split('\n'), n => n.StartsWith("send_")));
        }
    }
}
