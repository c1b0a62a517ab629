using Xunit;

public class RulesTests
{
	[Fact]
	public void PadZeroIntToStringPadsToTenDigits()
	{
		ApplicationDataDTO dto = new UnityEngine.GameObject("dto").AddComponent<ApplicationDataDTO>();
		Assert.Equal("0000000042", dto.PadZeroIntToString(42));
		Assert.Equal("1234567890", dto.PadZeroIntToString(1234567890));
	}
}
