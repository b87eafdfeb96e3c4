using System;

[Serializable]
public class Settings
{
    public float music = 1;
    public float sound = 1;
    public bool distortion = true;
}
