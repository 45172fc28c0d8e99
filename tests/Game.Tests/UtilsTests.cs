using System.Reflection;
using UnityEngine;
using Xunit;

public class UtilsTests
{
	[Fact]
	public void MD5OfKnownText()
	{
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5Hash.GetWithString("abc"));
		Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", MD5Hash.get(new byte[0]));
	}

	// 64 hex characters: md5(app + data + page + salt) followed by a fresh random salt.
	[Theory]
	[InlineData("login.php", null)]
	[InlineData("save.php", "coins=10")]
	public void ServerChecksumIsHashThenSalt(string page, string data)
	{
		string app = (string)typeof(MD5Hash).GetField("appName", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		string sum = MD5Hash.GetServerCheckSumWithString(page, data);
		Assert.Matches("^[0-9a-f]{64}$", sum);
		string salt = sum.Substring(32);
		Assert.Equal(MD5Hash.GetWithString(app + data + page + salt), sum.Substring(0, 32));
		Assert.NotEqual(salt, MD5Hash.GetServerCheckSumWithString(page, data).Substring(32));
	}

	// The device's language name (any case) picks the code; anything else falls back to EN.
	[Theory]
	[InlineData("ch", LanguageCode.CN)]
	[InlineData("zh-Hans", LanguageCode.CN)]
	[InlineData("zh", LanguageCode.ZH)]
	[InlineData("zh-hant", LanguageCode.ZH)]
	[InlineData("JA", LanguageCode.JA)]
	[InlineData("ko", LanguageCode.KO)]
	[InlineData("it", LanguageCode.IT)]
	[InlineData("fr", LanguageCode.FR)]
	[InlineData("pt", LanguageCode.PT)]
	[InlineData("de", LanguageCode.DE)]
	[InlineData("es", LanguageCode.ES)]
	[InlineData("ru", LanguageCode.EN)]
	[InlineData("", LanguageCode.EN)]
	public void DeviceLanguageMapsToLanguageCode(string device, LanguageCode code)
	{
		TestHost.Fresh();
		AndroidJavaObject.Answers[UtilsHelper.UtilsBridgeClass + ".getDeviceLanguage"] = device;
		Assert.Equal(code, UtilsHelper.GetDeviceLanguage());
	}

	// Width from the root's manualWidth, height from the ratio; no root gives (0, 0).
	[Fact]
	public void NGUIAspectRatioFromTheUIRoot()
	{
		TestHost.Fresh();
		Assert.Equal(new Vector2(0, 0), UtilsHelper.GetNGUIAspectRatioFromAspectRatio(new Vector2(16, 9)));
		new GameObject("UI Root (2D)").AddComponent<AspectRatioAdjustment>().manualWidth = 1024;
		Vector2 size = UtilsHelper.GetNGUIAspectRatioFromAspectRatio(new Vector2(16, 9));
		Assert.Equal(1024f, size.x);
		Assert.Equal(576f, size.y, 3);
	}

	// x = top, y = width, z = height, w = left; 2:3 is the reference, taller screens shrink the
	// height, wider ones the width, and the offset along the shrunk side.
	[Theory]
	[InlineData(640, 960, 0f, 0f, 240f, 320f, 480f, 160f)]
	[InlineData(640, 1280, 0.1f, 0.1f, 496f, 320f, 480f, 224f)]
	[InlineData(768, 1024, 0.1f, 0.1f, 358.4f, 341.333f, 512f, 281.6f)]
	public void CaptureDimensionsFitTheScreen(int width, int height, float offX, float offY, float top, float w, float h, float left)
	{
		int oldW = Screen.width, oldH = Screen.height;
		Screen.width = width;
		Screen.height = height;
		Vector4 d = ZItemCapture.getDimensions(0.5f, 0.5f, offX, offY);
		Screen.width = oldW;
		Screen.height = oldH;
		Assert.Equal(top, d.x, 2);
		Assert.Equal(w, d.y, 2);
		Assert.Equal(h, d.z, 2);
		Assert.Equal(left, d.w, 2);
	}
}
