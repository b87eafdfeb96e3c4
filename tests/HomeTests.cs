public class HomeTests
{
	[Fact]
	public void HomeStarts()
	{
		Host.NewRun();
		var s = GameManager.Data.settings;
		s.music = .3f;
		s.sound = .7f;
		GameManager.Instance.Save();
		Equal(new[] { .3f, .7f }, Home());
		Host.NewRun();
		Equal(new[] { 1f, 1f }, Home());
	}

	static float[] Home()
	{
		Engine.Reset();
		var h = Host.Make("Home", 0, 0, null, typeof(Text), typeof(Toast), typeof(HomeManager));
		h.GetComponent<Toast>().Set("text", h.GetComponent<Text>());
		h.GetComponent<HomeManager>().spawnPoint = Host.Make("Spawn", 3, 1).transform;
		var cam = new GameObject().AddComponent<CameraFollow>();
		h.SetActive(true);
		Engine.Step();
		Equal((new Vector3(3, 1), "Welcome back!"), (cam.transform.position, h.GetComponent<Text>().text));
		return SoundManager.Instance.GetComponents<AudioSource>().Select(a => a.volume).OrderBy(v => v).ToArray();
	}
}
