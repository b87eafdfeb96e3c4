using UnityEngine;using Xunit;
public class EnemyTests{
static GameObject G(float x,int l,params System.Type[] t){var g=Host.Make("o",x,0,null,t);g.layer=l;g.AddComponent<Rigidbody2D>();g.AddComponent<BoxCollider2D>();return g;}
static X C<X>(GameObject g)=>g.GetComponent<X>();
static GameObject P(float x){var p=G(x,1,typeof(PlayerHealth));p.SetActive(true);return p;}
static void A(GameObject p,Transform t,float d)=>p.transform.position=t.position+new Vector3(d*t.localScale.x,0);

// Turns at walls, runs at a player in view, calms down after inertiaTime, kills on touch
[Fact]public void BadHeadPatrolsChasesKills(){Host.NewRun();Host.Wall(-4,0,1,2,3);Host.Wall(4,0,1,2,3);
var c=Host.Make("c",0,0,null,typeof(CameraFollow));c.SetActive(true);var p=P(50);int d=0;C<PlayerHealth>(p).OnDie+=()=>d++;
var e=G(0,4,typeof(ForwardChecker),typeof(FieldDetector),typeof(DamageDealer),typeof(ParticleSystem),typeof(BadHead),typeof(BadHeadParticles));var s=Host.Make("s",0,0,e.transform,typeof(Signal));
C<BoxCollider2D>(e).isTrigger=true;C<ForwardChecker>(e).obstacleMask=8;C<DamageDealer>(e).targetMask=2;C<FieldDetector>(e).targetMask=2;var ps=C<ParticleSystem>(e);C<BadHeadParticles>(e).attackParticle=ps;e.SetActive(true);
var t=e.transform;Engine.Run(4);Assert.True(t.localScale.x<0);Engine.Run(6);Assert.True(t.localScale.x>0);
A(p,t,3);Engine.Step();Assert.True(s.activeSelf);Engine.Run(.2f);Assert.True(C<Rigidbody2D>(e).velocity.x>2);
A(p,t,50);Engine.Run(.5f);Assert.True(s.activeSelf);Engine.Run(.6f);Assert.False(s.activeSelf);
A(p,t,0);Engine.Step();Assert.Equal(1,d);Assert.True(ps.isPlaying&&c.transform.position.magnitude>0);}

// Turns at both platform edges, runs at a player in its ray but not through a wall
[Fact]public void BadSliderPatrolsChases(){Host.NewRun();Host.Wall(0,-1,4,1,3);var p=P(50);
var e=G(0,4,typeof(HorizontalChecker),typeof(RayDetector),typeof(ForwardChecker),typeof(SpriteSwitcher),typeof(BadSlider));var s=Host.Make("s",0,0,e.transform,typeof(Signal));
C<HorizontalChecker>(e).groundMask=8;var r=C<RayDetector>(e);r.targetMask=2;r.obstacleMask=8;e.SetActive(true);
var t=e.transform;Engine.Run(1);Assert.True(t.localScale.x<0);Engine.Run(1.5f);Assert.True(t.localScale.x>0&&t.position.x<2);
var w=Host.Wall(t.position.x+2,0,.2f,1,3);A(p,t,3);Engine.Step();Assert.False(s.activeSelf);
w.gameObject.SetActive(false);Engine.Step();Assert.True(s.activeSelf);Engine.Run(.3f);Assert.True(C<Rigidbody2D>(e).velocity.x>4);}

// A target behind the detector or behind a wall is not seen
[Fact]public void FieldDetectorAngleAndWalls(){Host.NewRun();var p=P(2);var f=C<FieldDetector>(G(0,0,typeof(FieldDetector)));f.targetMask=2;f.obstacleMask=8;f.gameObject.SetActive(true);
Engine.Step();Assert.True(f.detected);A(p,f.transform,-2);Engine.Step();Assert.False(f.detected);
Host.Wall(1,0,.2f,2,3);A(p,f.transform,2);Engine.Step();Assert.False(f.detected);}
}
