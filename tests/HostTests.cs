using Xunit;

public class HostTests
{
	[Fact]
	public void PadTapPlaysAndLightsUntilTheSoundEnds ()
	{
		using (var s = new Session ()) {
			s.Run ("click Btn_bottom_2");
			Assert.Equal ("btn_active", Session.Sprite ("Btn_bottom_2"));
			Assert.True (Session.Get<UnityEngine.AudioSource> ("Btn_bottom_2").isPlaying);
			s.Run ("wait 1.2");
			Assert.Equal ("btn_not active", Session.Sprite ("Btn_bottom_2"));
		}
	}
}
