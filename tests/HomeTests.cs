using UnityEngine.UI;

public class HomeTests : Run
{
    // The saved volumes apply, or the defaults without a save; the camera stands at the spawn point; a greeting shows.
    [Fact]
    public void HomeStarts()
    {
        GameManager.Data.settings.music = 0.3f;
        GameManager.Data.settings.sound = 0.7f;
        GameManager.Instance.Save();
        Equal((0.3f, 0.7f), LoadHome());
        Host.NewRun();
        Equal((1f, 1f), LoadHome());
    }

    static (float, float) LoadHome()
    {
        Engine.Reset();
        Program.BuildHome();
        Engine.Step();
        Equal(new Vector3(3, 1), CameraFollow.sceneInstance.transform.position);
        Equal("Welcome back!", Object.FindObjectOfType<Toast>().GetComponent<Text>().text);
        return (SoundManager.Instance.globalMusicVolume, SoundManager.Instance.globalSoundsVolume);
    }
}
