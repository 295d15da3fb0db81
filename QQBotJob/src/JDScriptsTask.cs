namespace QQBot.Job
{
    //CheckCookieJob持有，不调用
    public class JDScriptsTask
    {
    }
}
