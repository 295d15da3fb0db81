/*
 * Writes any object as XML to one shared path and reads that path back as an InstallConfig, so a
 * save with another type leaves a file the load cannot read.
 */
using System.IO;
using System.Xml.Serialization;
using QQBot.Entities.Config;

namespace QQBot.Utils
{
    /// <summary>
    /// 序列化类
    /// </summary>
    public static class XmlSerializerManager
    {
        /// <summary>
        /// Relative, so it resolves against the process's working directory; it is mutable, and
        /// changing it redirects both save and load.
        /// </summary>
        public static string installConfigPath = @"config/InstallConfig.xml";

        /// <summary>
        /// 序列化对象-安装配置文件
        /// </summary>
        /// <param name="obj">对象</param>
        public static void serialize_to_xml(object obj)
        {
            // The serializer uses the runtime type, so a subclass's extra members are written; a
            // null obj throws here.
            XmlSerializer installXS = new(obj.GetType());
            string objectXml = string.Empty;

            //序列转化为XML
            using (StringWriter installWriter = new())
            {
                installXS.Serialize(installWriter, obj);
                objectXml = installWriter.ToString();
            }

            //创建file文件保存
            using (StreamWriter installFileWriter = new(installConfigPath))
            {
                // This overwrites any existing file and throws if the config directory does not
                // exist.
                installFileWriter.Write(objectXml);
            }
        }
        /// <summary>
        /// 复原对象
        /// </summary>
        /// <returns>安装配置对象，当文件不存在返回NULL</returns>
        public static InstallConfig deserialize_from_xml()
        {
            // Only a missing file yields null.
            if (!File.Exists(installConfigPath))
            {//file文件不存在，则返回null
                return null;
            }

            //xml反序列化转对象
            XmlSerializer installXS = new(typeof(InstallConfig));
            using var installFileReader = new StreamReader(installConfigPath);
            // XML that does not match InstallConfig makes Deserialize throw.
            return (InstallConfig)installXS.Deserialize(installFileReader);
        }
    }
}
