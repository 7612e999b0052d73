/*
 * Reads the web-server list file named by Resource and builds one YServer for each child element
 * of every globalserver element, taking its name, ip and webport subelements. Returns null when
 * the file does not exist. Load or parse errors are logged, and any servers collected before the
 * failure are still returned.
 */
using LordaNix.PC_CCDP.common;
using LordaNix.PC_CCDP.log;
using static PC_Update.tools.YTool;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace LordaNix.PC_CCDP.parser
{
	public class ServerXmlParser
	{
		public static List<YServer> Parse()
		{
			string filename = Resource.GetWebServerListFile();
			if (!File.Exists(filename))
			{
				return null;
			}
			string content;
			using (StreamReader sr = new StreamReader(filename))
			{
				content = sr.ReadToEnd();
				sr.Close();
			}
			MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(content));
			List<YServer> list = new List<YServer>();
			XmlDocument xmlDocument = new XmlDocument();
			// A null resolver stops external resources such as DTDs from being fetched while the
			// document loads.
			xmlDocument.XmlResolver = null;
			try
			{
				xmlDocument.Load(memoryStream);
				XmlNodeList globalServers = xmlDocument.GetElementsByTagName("globalserver");
				foreach (XmlElement item in globalServers)
				{
					// The foreach casts every child to XmlElement. A comment or text child throws
					// here, the catch below logs it, and the list stays partial.
					foreach (XmlElement childNode in item.ChildNodes)
					{
						YServer yServer = new YServer();
						// Each subelement is optional; when one is missing, that YServer property
						// keeps whatever value construction gave it.
						XmlElement nameElement = childNode["name"];
						if (nameElement != null)
						{
							yServer.Name = nameElement.InnerText;
						}
						XmlElement ipElement = childNode["ip"];
						if (ipElement != null)
						{
							yServer.Host = ipElement.InnerText;
						}
						XmlElement portElement = childNode["webport"];
						if (portElement != null)
						{
							yServer.Port = YParser.ParseToInt(portElement.InnerText, 0);
						}
						list.Add(yServer);
					}
				}
			}
			catch (Exception arg)
			{
				PCLogger.warn(arg.StackTrace);
				PCLogger.warn(arg.Source);
			}
			return list;
		}
	}
}
