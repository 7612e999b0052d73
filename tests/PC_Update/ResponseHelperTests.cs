using PC_Update.net.http;
using Xunit;

namespace Tests.PC_Update {
	public class ResponseHelperTests {
		[Fact]
		public void CompareVersionOrdersDottedVersions() {
			Assert.Equal(1, ResponseHelper.CompareVersion("1.2.10.0", "1.2.9.9"));
			Assert.Equal(0, ResponseHelper.CompareVersion("2.0.1.3", "2.0.1.3"));
			Assert.Equal(-1, ResponseHelper.CompareVersion("1.9", "2.0.0.1"));
		}
	}
}
