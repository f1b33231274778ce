using System;
using Xunit;

// The stand-ins hold global state (prefs, the loaded scene, time), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EncrypterTests
{
	[Theory]
	[InlineData("Жигули едут в гараж")]
	public void DecryptItGivesBackWhatEncryptItHid(string text)
	{
		string hidden = Encrypter.EncryptIt(text);

		Assert.NotEqual(text, hidden);
		Assert.Equal(text, Encrypter.DecryptIt(hidden));
	}

	[Fact]
	public void DecryptItRefusesTextThatIsNotBase64()
	{
		Assert.Throws<FormatException>(() => Encrypter.DecryptIt("not base64!"));
	}
}
