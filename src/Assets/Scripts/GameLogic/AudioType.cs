/// <summary>
/// Two kinds of audio, music and sound, told apart by this value.
/// </summary>
public enum AudioType
{
    Music,
    Sound
}
