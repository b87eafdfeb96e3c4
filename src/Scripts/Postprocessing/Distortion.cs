/*
 * Full-screen image effect, also active in edit mode, that blits the camera image through
 * distortionShader using the aberration and vignette intensities from distortionSettings, or
 * copies it unchanged when no shader is set.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Distortion : MonoBehaviour
{

    public Shader distortionShader;
    public DistortionSettings distortionSettings;

    private Material curMaterial;

    Material material
    {
        get
        {
            if (curMaterial == null)
            {
                curMaterial = new Material(distortionShader);
                // The material is hidden and excluded from saving; OnDisable destroys it and the
                // next access rebuilds it.
                curMaterial.hideFlags = HideFlags.HideAndDontSave;
            }

            return curMaterial;
        }
    }

    void Start()
    {
        if (!SystemInfo.supportsImageEffects)
        {
            enabled = false;
        }
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (distortionShader != null)
        {
            material.SetFloat("_AberrationIntensity", distortionSettings.aberrationIntensity);
            material.SetFloat("_VignetteIntensity", distortionSettings.vignetteIntensity);
            Graphics.Blit(source, destination, material);
        }
        else
        {
            Graphics.Blit(source, destination);
        }
    }

    void OnDisable()
    {
        if (curMaterial)
        {
            // DestroyImmediate is needed for objects destroyed outside play mode.
            DestroyImmediate(curMaterial);
        }

    }
}
