/// <summary>
/// A serializable pair of intensities for aberration and vignette.
/// </summary>
[System.Serializable]
public class DistortionSettings
{
    public float aberrationIntensity;
    public float vignetteIntensity;
}
