// Stand-in for the cloud storage SDK Aliyun.OSS (not served by NuGet): a small working replacement
// with only what the client calls. PutObject copies the local file into a folder standing for the
// bucket, <program folder>/OSS/<bucket>/<key>, and reports the status; the endpoint and keys are
// kept but nothing is sent anywhere.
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

		private readonly string _endpoint, _accessKeyId, _accessKeySecret;

		public OssClient(string endpoint, string accessKeyId, string accessKeySecret)
		{
			_endpoint = endpoint;
			_accessKeyId = accessKeyId;
			_accessKeySecret = accessKeySecret;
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
