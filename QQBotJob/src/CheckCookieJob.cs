/*
 * Checks the stored JD cookies marked available and syncs each Qinglong config with the results.
 * For each config it fetches that config's Qinglong env list once, then checks the cookies whose
 * ContainerId equals the config id, one after another. An expired cookie is deleted from Qinglong,
 * flagged unavailable and its bound QQ notified. A live cookie gets its bean count, level and
 * nickname refreshed. Each result is saved through the injected DbContext.
 */
using Quartz;
using QQBot.DB;
using QQBot.Entities.Model;
using QQBot.Utils;
using System;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using log4net;

namespace QQBot.Job
{
    public class CheckCookieJob : IJob
    {
        private readonly ILog log = log4net.LogManager.GetLogger("NETCoreRepository", typeof(CheckCookieJob));
        public QQBotDbContext dbContext;
        public GoCQHttpHelper goCQHttpHelper;
        public JDScriptsTask scriptsTask;
        private QLHttpHelper qlHttpHelper;
        public CheckCookieJob(QQBotDbContext dbContext, GoCQHttpHelper goCQHttpHelper, JDScriptsTask scriptsTask, QLHttpHelper qlHttpHelper)
        {
            this.dbContext = dbContext;
            this.goCQHttpHelper = goCQHttpHelper;
            this.scriptsTask = scriptsTask;
            this.qlHttpHelper = qlHttpHelper;
        }
        public async Task Execute(IJobExecutionContext context)
        {
            // Loaded once before the loop, so cookies whose ContainerId matches no config id are
            // never checked.
            var cookies = dbContext.JDCookies.Where(n => n.Available).ToList();

            var qinglongs = dbContext.QLConfigs.ToList();
            foreach (var qinglong in qinglongs)
            {
                // Fetched once per config, so the deletions below match against this snapshot and
                // not against a fresh list for each cookie.
                var qlCookie = qlHttpHelper.GetCookies(qinglong, 3);
                foreach (var cookie in cookies.Where(n => n.ContainerId == qinglong.Id))
                {
                    // Awaited at once, so cookies are checked in sequence and the shared DbContext
                    // is never used by two tasks at the same time.
                    await Task.Run(() =>
                    {
                        try
                        {
                            // A null result is the only case treated as an expired cookie.
                            JDCookie resultCookie = JDHttpHelper.CheckCookie($"pt_key={cookie.PTKey};");
                            if (resultCookie == null)
                            {
                                //删除青龙已过期cookie
                                var delIds = qlCookie.data.Where(n => n.value.Contains($"pt_key={cookie.PTKey}")).Select(n => n._id).ToList();
                                // Envs are matched by substring, so every env whose value contains
                                // this pt_key is deleted, and the delete call is skipped when none
                                // match.
                                if (delIds.Count > 0)
                                {
                                    qlHttpHelper.DeleteEnv(qinglong, delIds, 3);
                                }

                                cookie.Available = false;
                                // Only a QQ number above zero is treated as bound and messaged.
                                if (cookie.QQ > 0)
                                {
                                    goCQHttpHelper.Send($"账号：{cookie.nickname}已过期，请重新登录获取Cookie。", null, cookie.QQ);
                                }
                            }
                            else
                            {
                                cookie.beanNum = resultCookie.beanNum;
                                cookie.levelName = resultCookie.levelName;
                                cookie.nickname = resultCookie.nickname;
                                cookie.userLevel = resultCookie.userLevel;
                            }
                            // Saved inside the try, so a failure on one cookie is logged and the
                            // loop goes on to the next.
                            dbContext.SaveChanges();
                        }
                        catch (Exception ex)
                        {
                            log.Error("检查Cookie服务器异常", ex);
                        }
                    });
                }
            }
        }
    }
}
