/*
 * Sets up the home scene: Awake registers this object with Messenger, caps the frame rate at 60
 * and reads two singleton instances, then Start applies the saved volumes, moves the camera to the
 * spawn point and shows a localized greeting toast.
 */
using UnityEngine;

public class HomeManager : MonoBehaviour
{
    public Transform spawnPoint;
    public string greetingTextKey = "text_greeting";

    private void Awake()
    {
        Messenger.RegisterAll(this);
        Application.targetFrameRate = 60;

        MyIAPManager myIAPManager = MyIAPManager.Instance;
        DialogSystem dialogSystem = DialogSystem.Instance;
    }
    void Start()
    {
        ISSingleton<SoundManager>.Instance.globalMusicVolume = GameManager.Data.settings.music;
        ISSingleton<SoundManager>.Instance.globalSoundsVolume = GameManager.Data.settings.sound;
        CameraFollow.sceneInstance.SetPosition(spawnPoint.position);
        Toast.Show(ISSingleton<LocalizationService>.Instance.GetTextByKey(greetingTextKey));
    }
}
