using UnityEngine;using Xunit;
public class VisualTests{
static Vector3 B=new Vector3(0,0,-1),U=new Vector3(0,9);
static GameObject Go(params System.Type[] t){var g=Host.Make("G",0,0,null,t);g.SetActive(true);return g;}
static bool At(Component a,Vector3 b,float e=.01f)=>Vector3.Distance(a.transform.position,b)<e;
// Follows a moving target, shakes then settles; ShowPoint flies out, back, and unlocks.
[Fact]public void CameraFollow(){Host.NewRun();var r=Go(typeof(Rigidbody2D)).GetComponent<Rigidbody2D>();r.velocity=Vector2.right;
var f=Go(typeof(CameraFollow)).GetComponent<CameraFollow>();f.dump=5;f.offset=B;f.target=r.transform;f.Compete();f.ComeImmediately(1);
Engine.Run(4);var o=r.transform.position+B;Assert.True(At(f,o,.3f));r.velocity=Vector2.zero;Engine.Run(2);
f.Shake(1);Engine.Run(.2f);Assert.False(At(f,o));Engine.Run(2);Assert.True(At(f,o));
f.ShowPoint(U,1,1);Engine.Run(1.5f);Assert.True(At(f,U));Engine.Run(3);Assert.True(At(f,o));}
// Moves by the offset, puts the shake axis back at its base, then rests.
[Fact]public void CameraControl(){Host.NewRun();var c=Go(typeof(CameraControl)).GetComponent<CameraControl>();var s=Go().transform;s.SetParent(c.transform);s.localPosition=U;
c.MainAxis=c.transform;c.ShakeAxis=s;Engine.Step();c.Move(3,4);c.Shake(.5f,4,20);Engine.Step();Assert.NotEqual(U,s.localPosition);
Engine.Run(3);Assert.True(At(c,new Vector3(3,4)));Assert.Equal(U,s.localPosition);Assert.False(c.enabled);}
// The saved setting switches the effect; on, its material gets the intensities.
[Fact]public void DistortionSwitch(){Host.NewRun();var s=GameManager.Data.settings;s.distortion=false;
var d=Go(typeof(Distortion),typeof(DistortionController)).GetComponent<Distortion>();d.distortionShader=new Shader();d.distortionSettings=new DistortionSettings{aberrationIntensity=2,vignetteIntensity=3};Engine.Step();Assert.False(d.enabled);
s.distortion=true;Messenger.Invoke(Events.OnSettingsUpdated);Engine.Step();Assert.True(d.enabled);
var m=(Material)typeof(Distortion).GetField("curMaterial",(System.Reflection.BindingFlags)36).GetValue(d);Assert.Equal(2,m.GetFloat("_AberrationIntensity"));Assert.Equal(3,m.GetFloat("_VignetteIntensity"));}
// Gone after its delay, not before.
[Fact]public void AutoDestroy(){Host.NewRun();var g=Go(typeof(AutoDestroy));g.GetComponent<AutoDestroy>().Set("delay",1f);Engine.Run(.9f);Assert.True(g);Engine.Run(.2f);Assert.False(g);}
}
