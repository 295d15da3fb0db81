/*
 * Holds a configuration entry pairing a key with script text.
 */
namespace QQBot.Entities.Config
{
    public class ScriptsConfig
    {
        public string Key { get; set; }
        public string Script { get; set; }
    }
}
