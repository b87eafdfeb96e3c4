/// <summary>
/// Checks that an ads chest opens the ads dialog when the player enters it, that watching plays the
/// coin effect under Root and hides the chest content, trigger and dialog, and that the chest
/// returns later.
/// </summary>
public class AdsChestTests : Run
{
    [Fact]
    public void WatchHidesThenReloads()
    {
        GameObject root = Host.Make(0, null, typeof(Root)).On();
        AdsDialog dialog = Host.Make(0, null, typeof(AdsDialog)).Get<AdsDialog>();
        GameObject chest = Host.Make(0, null, typeof(BoxCollider2D), typeof(AdsChest));
        BoxCollider2D trigger = chest.Get<BoxCollider2D>();
        trigger.isTrigger = true;
        GameObject content = Host.Make(0, chest.transform).On();
        GameObject coins = Host.Make(0, Host.Make().transform, typeof(ParticleSystem)).On();
        chest.Get<AdsChest>().Set("reloadTime", 7f).Set("adsPanel", dialog).Set("content", content.transform).Set("coinsParticlePfb", coins.Get<ParticleSystem>());
        chest.On();
        Engine.Step();
        // A layer 1 body, the player, placed on the chest's trigger; the next step lets the chest
        // react.
        Host.Body(0, 1).On();
        Engine.Step();
        True(dialog.isActiveAndEnabled);
        // Advertisement.Show here reports a finished video at once, so the result has been handled
        // by the next line.
        dialog.OnWatchClicked();
        True(root.GetComponentInChildren<ParticleSystem>().isPlaying);
        False(content.activeSelf || trigger.enabled || dialog.gameObject.activeSelf);
        // With reloadTime 7, the chest is still hidden 9.8 seconds after watching and back by
        // 10.2.
        Engine.Run(9.8f);
        False(content.activeSelf || trigger.enabled);
        Engine.Run(0.4f);
        True(content.activeSelf && trigger.enabled);
    }
}
