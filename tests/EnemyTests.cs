/// <summary>
/// Runs BadHead and BadSlider enemies and a bare FieldDetector against a layer 1 player and layer 3
/// walls, checking patrol turns by the sign of localScale.x, chase speed, the Signal child shown
/// while chasing, the kill, and that detection needs the target ahead and not behind a wall.
/// </summary>
public class EnemyTests : Run
{
    /// <summary>
    /// Facing comes from localScale.x: with a scale of -1, a distance of 3 puts the body 3 units to
    /// the left, and a negative distance puts it behind.
    /// </summary>
    static void Ahead(GameObject body, Transform enemy, float distance) =>
        body.transform.position = enemy.position + new Vector3(distance * enemy.localScale.x, 0);

    [Fact]
    public void BadHeadPatrolsChasesKills()
    {
        // Walls at x -4 and 4 bound the patrol; the player starts at x 50, out of sight.
        Host.Wall(-4, 0, 1, 2);
        Host.Wall(4, 0, 1, 2);
        Transform camera = Host.Make(0, null, typeof(CameraFollow)).On().transform;
        GameObject player = Host.Body(50, 1, typeof(PlayerHealth)).On();
        int deaths = 0;
        player.Get<PlayerHealth>().OnDie += () => deaths++;
        GameObject enemy = Host.Body(0, 4, typeof(ForwardChecker), typeof(FieldDetector), typeof(DamageDealer), typeof(ParticleSystem), typeof(BadHead), typeof(BadHeadParticles));
        GameObject signal = Host.Make(0, enemy.transform, typeof(Signal));
        enemy.Get<BoxCollider2D>().isTrigger = true;
        // Masks match the Host layers: bit 3 walls, bit 1 the player.
        enemy.Get<ForwardChecker>().obstacleMask = 1 << 3;
        enemy.Get<DamageDealer>().targetMask = enemy.Get<FieldDetector>().targetMask = 1 << 1;
        // Off at start, so isPlaying at the end shows the attack effect was played.
        enemy.Get<ParticleSystem>().playOnAwake = false;
        enemy.Get<BadHeadParticles>().attackParticle = enemy.Get<ParticleSystem>();
        Transform head = enemy.On().transform;

        // Turned around within 4 seconds, and back again within 6 more.
        Engine.Run(4);
        True(head.localScale.x < 0);
        Engine.Run(6);
        True(head.localScale.x > 0);
        Ahead(player, head, 3);
        Engine.Run(0.2f);
        // Once the player is 3 units ahead, the signal shows and the enemy moves faster than 2.
        True(signal.activeSelf && enemy.Get<Rigidbody2D>().velocity.x > 2);
        // Moved far away, the player stays marked for at least 0.5 seconds and the signal is gone
        // by 1.1.
        Ahead(player, head, 50);
        Engine.Run(0.5f);
        True(signal.activeSelf);
        Engine.Run(0.6f);
        False(signal.activeSelf);
        // Placed on the enemy's trigger, the player dies exactly once.
        Ahead(player, head, 0);
        Engine.Step();
        Equal(1, deaths);
        True(enemy.Get<ParticleSystem>().isPlaying && camera.position != Vector3.zero);
    }

    [Fact]
    public void BadSliderPatrolsChases()
    {
        // A floor spanning x -4 to 4 under the slider; it must turn within 1 second and again
        // within 2.5.
        Host.Wall(0, -1, 4, 1);
        GameObject player = Host.Body(50, 1).On();
        GameObject enemy = Host.Body(0, 4, typeof(HorizontalChecker), typeof(RayDetector), typeof(ForwardChecker), typeof(SpriteSwitcher), typeof(BadSlider));
        GameObject signal = Host.Make(0, enemy.transform, typeof(Signal));
        enemy.Get<HorizontalChecker>().groundMask = enemy.Get<RayDetector>().obstacleMask = 1 << 3;
        enemy.Get<RayDetector>().targetMask = 1 << 1;
        Transform slider = enemy.On().transform;

        Engine.Run(1);
        True(slider.localScale.x < 0);
        Engine.Run(1.5f);
        True(slider.localScale.x > 0 && slider.position.x < 2);
        // A thin wall 2 units ahead blocks the ray to the player 3 units ahead until the wall is
        // disabled.
        BoxCollider2D wall = Host.Wall(slider.position.x + 2, 0, 0.2f, 1);
        Ahead(player, slider, 3);
        Engine.Step();
        False(signal.activeSelf);
        wall.enabled = false;
        Engine.Run(0.3f);
        True(signal.activeSelf && Mathf.Abs(enemy.Get<Rigidbody2D>().velocity.x) > 4);
    }

    [Fact]
    public void FieldDetectorViewAngleAndWalls()
    {
        // The detector's scale is 1, so a player at x 2 is ahead of it.
        GameObject player = Host.Body(2, 1).On();
        FieldDetector detector = Host.Make(0, null, typeof(FieldDetector)).Get<FieldDetector>();
        detector.targetMask = 1 << 1;
        detector.obstacleMask = 1 << 3;
        detector.gameObject.On();
        Engine.Step();
        True(detector.detected);
        // The same distance behind is outside the view.
        Ahead(player, detector.transform, -2);
        Engine.Step();
        False(detector.detected);
        // A wall at x 1 hides the player ahead.
        Host.Wall(1, 0, 0.2f, 2);
        Ahead(player, detector.transform, 2);
        Engine.Step();
        False(detector.detected);
    }
}
