using UnityEngine;using Xunit;
public class AdsChestTests{
// Touch, watch: the ad pays out coins under Root and hides the chest until reloadTime plus one check.
[Fact]public void WatchHidesThenReloads(){Host.NewRun();var r=Host.Make("Root",0,0,null,typeof(Root));r.SetActive(true);
var d=Host.Make("AD",0,0,null,typeof(AdsDialog)).GetComponent<AdsDialog>();var h=Host.Make("AC",0,0,null,typeof(BoxCollider2D),typeof(AdsChest));var b=h.GetComponent<BoxCollider2D>();b.isTrigger=true;var x=Host.Make("X",0,0,h.transform);x.SetActive(true);
h.GetComponent<AdsChest>().Set("reloadTime",7f).Set("adsPanel",d).Set("content",x.transform).Set("coinsParticlePfb",Host.Make("CP",0,0,null,typeof(ParticleSystem)).GetComponent<ParticleSystem>());h.SetActive(true);
Engine.Step();var p=Host.Make("P",0,0,null,typeof(Rigidbody2D),typeof(BoxCollider2D));p.SetActive(true);Engine.Step();Assert.True(d.isActiveAndEnabled);
d.OnWatchClicked();Assert.NotNull(r.GetComponentInChildren<ParticleSystem>(true));Assert.False(x.activeSelf||b.enabled||d.gameObject.activeSelf);
Engine.Run(9.8f);Assert.False(x.activeSelf||b.enabled);Engine.Run(.4f);Assert.True(x.activeSelf&&b.enabled);}
}
