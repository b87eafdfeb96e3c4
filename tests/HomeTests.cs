/*
 * Checks that the home scene gives SoundManager's audio sources the saved music and sound volumes,
 * or 1 and 1 on a fresh run, and places the camera and the welcome toast.
 */
using UnityEngine.UI;

public class HomeTests : Run
{
    [Fact]
    public void HomeStarts()
    {
        GameManager.Data.settings.music = 0.3f;
        GameManager.Data.settings.sound = 0.7f;
        GameManager.Instance.Save();
        Equal(new[] { 0.3f, 0.7f }, LoadHome());
        // A fresh save folder, so no saved settings are found.
        Host.NewRun();
        Equal(new[] { 1f, 1f }, LoadHome());
    }

    static IEnumerable<float> LoadHome()
    {
        Engine.Reset();
        Program.BuildHome();
        Engine.Step();
        Equal(new Vector3(3, 1), CameraFollow.sceneInstance.transform.position);
        Equal("Welcome back!", Object.FindObjectOfType<Toast>().GetComponent<Text>().text);
        return SoundManager.Instance.GetComponents<AudioSource>().Select(source => source.volume);
    }
}
