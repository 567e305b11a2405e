/*
 * Checks the licence key classes. CLICCreate turns a serial into a 20-character alphanumeric key
 * and throws CLICException for serials of other lengths. CLICCertification.certificateLIC returns
 * false for keys of the wrong length, keys with other characters, and well-formed keys that do not
 * certify.
 */
using System.Text.RegularExpressions;
using LIC;
using Xunit;

namespace Tests.LIC
{
	public class LicenceKeyTests
	{
		[Theory]
		[InlineData(9876543210L)]
		[InlineData(905000000123L)]
		public void CreateLIC_TurnsSerialIntoTwentyCharacterKey(long serial)
		{
			string key = new string(new CLICCreate().createLIC(serial));
			Assert.Matches(new Regex("^[0-9A-Za-z]{4}([0-9A-Za-z]{4}){4}$"), key);
			Assert.Equal(20, key.Length);
		}

		/// <summary>
		/// 10- and 12-digit serials are accepted above, while these 9- and 13-digit serials must be
		/// refused.
		/// </summary>
		[Theory]
		[InlineData(123456789L)]
		[InlineData(1234567890123L)]
		public void CreateLIC_RefusesSerialOfOtherLength(long serial)
		{
			Assert.Throws<CLICException>(() => new CLICCreate().createLIC(serial));
		}

		[Theory]
		[InlineData("ABCD1234")]
		[InlineData("ABCD1234EFGH5678IJKL9")]
		[InlineData("ABCD-234EFGH5678IJKL")]
		[InlineData("0000000000000000000!")]
		[InlineData("ZZZZZZZZZZZZZZZZZZZZ")]
		[InlineData("00000000000000000000")]
		public void CertificateLIC_RefusesMalformedOrUnknownKeys(string key)
		{
			Assert.False(new CLICCertification().certificateLIC(key.ToCharArray()));
		}
	}
}
