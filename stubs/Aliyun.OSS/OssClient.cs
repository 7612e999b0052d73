// Stand-in for the cloud storage SDK Aliyun.OSS (not served by NuGet): a small working replacement
// with only what the client calls. PutObject copies the local file into a folder standing for the
// bucket, <program folder>/OSS/<bucket>/<key>, and reports the status; nothing is sent anywhere.
using System;
using System.IO;
using System.Net;

namespace Aliyun.OSS
{
	public class PutObjectResult
	{
		public HttpStatusCode HttpStatusCode { get; set; }
	}

	public class OssClient
	{
		public static string Root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OSS");

		public OssClient(string endpoint, string accessKeyId, string accessKeySecret)
		{
		}

		public PutObjectResult PutObject(string bucketName, string key, string fileToUpload)
		{
			var target = Path.Combine(Root, bucketName, key.TrimStart('/'));
			Directory.CreateDirectory(Path.GetDirectoryName(target));
			File.Copy(fileToUpload, target, true);
			return new PutObjectResult { HttpStatusCode = HttpStatusCode.OK };
		}
	}
}
