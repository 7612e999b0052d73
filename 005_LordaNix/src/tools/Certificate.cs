/*
 * Builds a machine fingerprint and file hashes from Windows hardware data read through WMI.
 * GetSystemID joins the CPU's ProcessorId, the serial number of the physical disk the running OS
 * sits on, and a caller-supplied hardware id, then hashes them with MD5 into one hex string.
 * GetCertFromServer asks a diagnosis server for a certificate by device code and writes any
 * returned certificate text to a local file. CheckHardwareCertificate returns true without
 * consulting either of them. GetFileMD5Hash is independent and hashes a file's bytes.
 */
using LordaNix.PC_CCDP.common;
using LordaNix.PC_CCDP.json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace LordaNix.tools
{

    /// <summary>
    /// 输出信息类，定义了这个类型，可以定义转移过来的参数类型
    /// </summary>
    class Certificate
    {
        private static string publicKey = "<RSAKeyValue>YOUR_RSA_KEY_XML</RSAKeyValue>";
        private static string publicKeyPkcs8="MIGfMA0GCSqGSIb3DQEBAQUAA4GNADCBiQKBgQCwsRpGhHSH/y4KfHRMnLLDfPA3mCXgvxvtgiWG1Q5WwHZWUgcpI9b4e7EU0ENzwmPieGZhJU+3lrDBAaQrnHkgkiKjD62GTqqchpoh+mUM4UqmxniGUiClFN6DxfLWtyGG0UHEUSSnSSHzvae/pFKK5aKG2ytSV9T5XS54SNWjwQIDAQAB";
        private static long checkTime = 0;
        /// <summary>
        /// Maps each physical medium's Tag to its trimmed serial number, then finds which drive
        /// number the running OS reports and returns that drive's serial, or "" when none matches.
        /// </summary>
        private static string GetSystemDiskNo()
        {
            ManagementClass disks = new ManagementClass("Win32_PhysicalMedia");
            ManagementObjectCollection moc1 = disks.GetInstances();

            Dictionary<string, string> dict = new Dictionary<string, string>();

            foreach (ManagementObject mo in moc1)
            {
                // Tag值,如 PhysicalDrive0 对应系统目录的盘符
                var key = mo.Properties["Tag"].Value.ToString().ToLower().Trim();

                // 读取硬盘序列号
                var value = (string)mo.Properties["SerialNumber"].Value ?? string.Empty;
                value = value.Trim();
                // Dictionary.Add throws if two media report the same Tag.
                dict.Add(key, value);
            }
            //***************************************
            #region ## 定位当前运行环境为哪个硬盘，这个地方较特殊，抽离出来。

            ManagementClass Disk = new ManagementClass("Win32_OperatingSystem");

            ManagementObjectCollection moc1t = Disk.GetInstances();

            String currentSysRunDisk = string.Empty;

            foreach (ManagementObject mo in moc1t)
            {
                // The OS Name holds the boot device path, for example
                // ...\Device\Harddisk0\Partition2, which gives "harddisk0"; when several instances
                // exist, the last one wins.
                currentSysRunDisk = Regex.Match(mo.Properties["Name"].Value.ToString().ToLower(), "harddisk\\d+").Value;
            }
            #endregion
            //***************************************

            IEnumerable<KeyValuePair<string, string>> data = dict
                           .Where(x => Regex.IsMatch(x.Key, "physicaldrive" + Regex.Match(currentSysRunDisk, "\\d+$").Value));
            // The pattern is the number after "physicaldrive" and is not anchored: "0" gives
            // "physicaldrive0". If no harddisk number was found, the pattern is bare
            // "physicaldrive" and matches every drive, so the first entry in dictionary order is
            // returned.
            if (data.Any())
            {
                return data.ElementAt(0).Value;
            }
            return "";
        }
        /// <summary>
        /// 获取CPUID
        /// </summary>
        /// <returns></returns>
        private static string GetCpuID()
        {
            try
            {
                string cpuInfo = " ";
                ManagementClass cimobject1 = new ManagementClass("Win32_Processor");
                foreach (ManagementObject mo in cimobject1.GetInstances())
                {
                    cpuInfo = mo.Properties["ProcessorId"].Value.ToString();
                }
                return cpuInfo;
            }
            catch { return "unknow"; }
            finally { }
        }

        /// <summary>
        /// sha256加密方式
        /// </summary>
        /// <param name="data">加密的字符串</param>
        /// <returns></returns>
        private string sha256(string data)
        {
            byte[] bs = Encoding.UTF8.GetBytes(data);
            byte[] hs = SHA256.Create().ComputeHash(bs);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hs.Length; i++)
            {
                sb.Append(hs[i].ToString("X2"));
            }
            return sb.ToString();
        }
        /// <summary>
        /// 获取机器码
        /// </summary>
        /// <param name="source">用于计算的字符串</param>
        /// <returns></returns>
        private static string EncryptWithMD5(string source)
        {
            byte[] sor = Encoding.UTF8.GetBytes(source);
            MD5 md5 = MD5.Create();
            byte[] result = md5.ComputeHash(sor);
            StringBuilder strbul = new StringBuilder(40);
            for (int i = 0; i < result.Length; i++)
            {
                //加密结果"x2"结果为32位,"x3"结果为48位,"x4"结果为64位

                strbul.Append(result[i].ToString("x2"));//not .ToString("x").

            }
            return strbul.ToString();
        }

        /// <summary>
        /// 格式化Key
        /// </summary>
        /// <returns></returns>
        public static string GetSystemID(string strHardwareId)
        {
            return EncryptWithMD5(GetCpuID() + GetSystemDiskNo() + strHardwareId.ToLower()) + EncryptWithMD5(GetCpuID() + GetSystemDiskNo()) + EncryptWithMD5(strHardwareId.ToLower());
        }
        public static bool CheckHardwareCertificate(string strHardwareId)
        {
            return true;
        }
        /// <summary>
        /// Every path returns false, including the one that writes a certificate. A reply with
        /// status "ok" overwrites ccdp.cert in the current working directory with content's "cert
        /// code" value. The device code is appended to the query string as is.
        /// </summary>
        private static bool GetCertFromServer(string strHardwareId)
        {
            var httpWebRequest = (HttpWebRequest)WebRequest.Create(
                "http://" + YCache.Cache.DiagnosisServer.Host + ":20080/technician/ajax/devicecert/find.get?deviceCode=" + strHardwareId);

            // The reply is decoded with Encoding.Default, the system's default code page, and not
            // explicitly as UTF-8.
            var result = new StreamReader(httpWebRequest.GetResponse().GetResponseStream(), Encoding.Default).ReadToEnd();

            JsonObject obj = new JsonObject(result);
            string status = obj.Get("status");
            if (status == "error" || status == "nothing")
            {
                return false;
            }
            else if (status == "ok")
            {
                JsonArray arrays = obj.GetArray("content");
                var certContent = obj.GetObject("content").Get("cert code");
                StreamWriter writer = new StreamWriter("ccdp.cert", false);
                writer.Write(certContent);
                writer.Close();
            }
            return false;
        }

        /// <summary>
        /// 获取文件MD5
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static string GetFileMD5Hash(string filePath)
        {
            try
            {
                using (FileStream fs = File.OpenRead(filePath))
                {
                    MD5 md5 = MD5.Create();
                    byte[] fileMD5Hash = md5.ComputeHash(fs);

                    StringBuilder sb = new StringBuilder(fileMD5Hash.Length * 2);
                    foreach (byte b in fileMD5Hash)
                    {
                        sb.AppendFormat("{0:x2}", b);
                    }
                    return sb.ToString();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(
                    "Error computing MD5 hash for file " + filePath, ex
                    );
            }
        }
    }
}
