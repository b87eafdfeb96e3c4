/// <summary>
/// Checks camera following, shaking and showing a point, camera control moving and shaking,
/// distortion switched by the setting, and delayed self destruction, all by running engine time.
/// </summary>
public class VisualTests : Run
{
    /// <summary>
    /// A far point used as a point to show and as the shake axis's rest position.
    /// </summary>
    static readonly Vector3 Point = new Vector3(0, 9);

    static T Make<T>() where T : Component => Host.Make(0, null, typeof(T)).On().Get<T>();

    /// <summary>
    /// Within 0.05 units counts as there.
    /// </summary>
    static bool Near(Component c, Vector3 p) => Vector3.Distance(c.transform.position, p) < 0.05f;

    [Fact]
    public void CameraFollows()
    {
        CameraFollow camera = Make<CameraFollow>();
        camera.dump = 5;
        camera.target = new GameObject().transform;
        camera.target.position = new Vector3(4, 0);
        camera.Complete();
        camera.ComeImmediately(1);
        Engine.Run(3);
        True(Near(camera, camera.target.position));
        // A shake pulls the camera off target for a moment; 2 seconds later it is back.
        camera.Shake(1);
        Engine.Run(0.2f);
        False(Near(camera, camera.target.position));
        Engine.Run(2);
        True(Near(camera, camera.target.position));
        camera.offset = Vector3.one;
        // Showing a point with arguments 1 and 1 reaches it by 1.5 seconds and returns to target
        // plus offset by 3.05.
        camera.ShowPoint(Point, 1, 1);
        Engine.Run(1.5f);
        True(Near(camera, Point));
        Engine.Run(1.55f);
        True(Near(camera, camera.target.position + camera.offset));
        camera.ShowPoint(Point, 1, 1);
        // ComeImmediately cuts a point showing short: the camera is back within 1.05 seconds.
        camera.ComeImmediately(1);
        Engine.Run(1.05f);
        True(Near(camera, camera.target.position + camera.offset));
    }

    [Fact]
    public void CameraControlMovesAndShakes()
    {
        CameraControl control = Make<CameraControl>();
        control.MainAxis = control.transform;
        control.ShakeAxis = new GameObject().transform;
        control.ShakeAxis.localPosition = Point;
        Engine.Step();
        // After 3 seconds the main axis is at (3,4), the shake axis at rest, and the component
        // disabled.
        control.Move(3, 4);
        control.Shake(0.5f, 4, 20);
        Engine.Step();
        NotEqual(Point, control.ShakeAxis.localPosition);
        Engine.Run(3);
        True(Near(control, new Vector3(3, 4)));
        Equal(Point, control.ShakeAxis.localPosition);
        False(control.enabled);
    }

    [Fact]
    public void DistortionFollowsSetting()
    {
        GameManager.Data.settings.distortion = false;
        GameObject camera = Host.Make(0, null, typeof(Distortion), typeof(DistortionController));
        Distortion distortion = camera.Get<Distortion>();
        distortion.distortionShader = new Shader();
        distortion.distortionSettings = new DistortionSettings { aberrationIntensity = 2, vignetteIntensity = 3 };
        camera.On();
        False(distortion.enabled);
        // The setting is read on OnSettingsUpdated; the component is on after the next step.
        GameManager.Data.settings.distortion = true;
        Messenger.Invoke(Events.OnSettingsUpdated);
        Engine.Step();
        True(distortion.enabled);
        // curMaterial is private, so reflection reads the intensities passed to the shader.
        var material = (Material)typeof(Distortion).GetField("curMaterial", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(distortion);
        Equal((2f, 3f), (material.GetFloat("_AberrationIntensity"), material.GetFloat("_VignetteIntensity")));
    }

    [Fact]
    public void AutoDestroyAfterDelay()
    {
        // With a delay of 1, the object is there at 0.9 seconds and gone by 1.1.
        AutoDestroy effect = Make<AutoDestroy>().Set("delay", 1f);
        Engine.Run(0.9f);
        True(effect);
        Engine.Run(0.2f);
        False(effect);
    }
}
