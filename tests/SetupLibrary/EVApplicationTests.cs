/*
 * Checks that EVApplication takes its product code and ID from the application name, and that an
 * unknown name gives empty strings for both.
 */
using FENDADEX.EV.Setup.Library;
using Xunit;

namespace Tests.SetupLibrary
{
	public class EVApplicationTests
	{
		[Theory]
		[InlineData("ドキュメント管理", "SO7725", "Document")]
		[InlineData("共通コンポーネント", "EVCOMMON", "CommonComponent")]
		[InlineData("企業内検索オプション", "SO8026", "EnterpriseSearch")]
		[InlineData("知らない製品", "", "")]
		public void ProductCodeAndIdFollowTheApplicationName(string name, string code, string id)
		{
			EVApplication app = new EVApplication("", name, 5.1);
			Assert.Equal(code, app.GetProductCode());
			Assert.Equal(id, app.GetProductID());
		}
	}
}
