/*
 * Static logging entry points that forward each message to the device through trySendLog, with
 * Debug also writing to a log4net logger. The static constructor fetches that logger and loads
 * LogConfig.xml from Resource.ConfigurePath before any of these methods run.
 */
using log4net;
using log4net.Config;
using System;
using System.IO;
using LordaNix.PC_CCDP.common;

namespace LordaNix.PC_CCDP.log
{
    public class PCLogger
    {
        /// <summary>
        /// Set once by the static constructor; only Debug writes to it.
        /// </summary>
        public static log4net.ILog MLog;

        static PCLogger()
        {
            MLog = LogManager.GetLogger("loggerAX");
            SetConfig();
        }

        public static void SetConfig()
        {
            string configPath = Path.Combine(Resource.ConfigurePath, "LogConfig.xml");
            var fileInfo = new FileInfo(configPath);
            XmlConfigurator.Configure(fileInfo);
        }

        public static void Debug(string debug, Exception ex = null)
        {
            try
            {
                trySendLog(debug);
            }
            catch (Exception ) { }
            // Runs after the device send and passes ex to log4net, so an exception's details are
            // recorded alongside the message.
            MLog.Debug(debug, ex);
        }

        public static void trySendLog(string str)
        {
            // Every exception raised in this block, including one from SendLog, is caught, so
            // logging never throws to its callers.
            try
            {
                device.DeviceManager.Manager.Device.SendLog(str);
                Exception ex = new Exception(String.Format("执行了 {0}()", "Get"));
                throw ex;
            }
            catch (Exception) { }
        }

        public static void info(string info, Exception ex = null)
        {
            try
            {
                trySendLog(info);
            }
            catch (Exception ) { }
        }

        public static void warn(string warn, Exception ex = null)
        {
            try
            {
                trySendLog(warn);
            }
            catch (Exception ) { }
        }

        public static void error(string error, Exception ex = null)
        {
            try
            {
                trySendLog(error);
            }
            catch (Exception ) { }
        }
    }
}
