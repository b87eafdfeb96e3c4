using Spine;using Spine.Unity;using UnityEngine;using Xunit;using Y=System.Type;
// Layers: 1 player, 2 items, 3 walls, 4 enemies
public class ItemTests{
static GameObject On(GameObject g){g.SetActive(true);return g;}
static GameObject B(float x,int l,params Y[] t){var g=Host.Make("o",x,0,null,t);g.layer=l;g.AddComponent<Rigidbody2D>();g.AddComponent<BoxCollider2D>();return g;}
static GameObject M(float x,Y t,int m){var g=B(x,2,typeof(FieldDetector),typeof(DamageDealer),typeof(SpriteRenderer),typeof(ExplodingMine),t);C<FieldDetector>(g).targetMask=m;var b=C<MineBase>(g);b.explosionMask=18;b.obstacleMask=8;return g;}
static Hands P(out Bone b){var p=B(0,1,typeof(PlayerHealth),typeof(Hands));C<SkeletonRenderer>(On(Host.Make("s",0,0,p.transform,typeof(SkeletonRenderer)))).Set("skeleton",new Skeleton{Bones={(b=new Bone("h"))}}).valid=true;
var h=C<Hands>(p);h.boneName="h";h.itemMask=4;On(p);return h;}
static X C<X>(GameObject g)=>g.GetComponent<X>();
static void At(Component c,float x)=>c.transform.position=new Vector3(x,0);

// Take/put each item (held one follows the bone); a mine explodes unless taken; a thrown bomb kills in range, not behind a wall
[Fact]public void HandsItemsMinesBomb(){Host.NewRun();
var h=P(out var b);int n=0,d=0;h.OnHandsChanged+=(a,t)=>n++;h.GetComponent<PlayerHealth>().OnDie+=()=>d++;
var sh=B(0,2,typeof(Shield));var hb=C<Shield>(sh).hitbox=sh.AddComponent<BoxCollider2D>();hb.enabled=false;On(sh);
On(B(10,2,typeof(ThrowableItem)));var mA=On(M(19.6f,typeof(MineItem),2));var mB=On(M(29.6f,typeof(MineItem),2));
var bo=M(60,typeof(BombItem),0);C<FieldDetector>(bo).enabled=false;var sg=Host.Make("g",0,0,bo.transform,typeof(Signal));
C<BombItem>(bo).Set("throwVelocity",new Vector2(5,0)).detonationDelay=1;On(bo);
var e1=On(B(51,4,typeof(Enemy)));var e2=On(B(55,4,typeof(Enemy)));Host.Wall(54,0,.2f,2,3);
h.Action();Assert.True(hb.enabled);Engine.Step();b.WorldX=2;Engine.Step();Assert.Equal(2,sh.transform.position.x,3);h.Action();Assert.False(hb.enabled);
At(h,10);h.Action();h.Action();
At(h,30);Engine.Run(.5f);h.Action();Engine.Run(1);Assert.True(mB);h.Action();
At(h,20);Engine.Run(.9f);Assert.True(mA&&d==0);Engine.Run(.2f);Assert.False(mA);Assert.Equal(1,d);
At(h,60);h.transform.localScale=new Vector3(-1,1);h.Action();Engine.Step();h.Action();Engine.Run(.5f);Assert.True(bo.transform.position.x<56&&sg.activeSelf);
Engine.Run(.6f);Assert.False(bo||e1);Assert.True(e2);Assert.Equal(8,n);}

// Action with nothing in reach changes nothing
[Fact]public void NothingInReach(){Host.NewRun();var h=P(out _);int n=0;h.OnHandsChanged+=(a,t)=>n++;On(B(2,2,typeof(ThrowableItem)));
h.Action();Assert.False(h.hasItem);Assert.Equal(0,n);}

// A damage dealer touching the player kills it; the held item drops
[Fact]public void ItemDroppedOnDeath(){Host.NewRun();var h=P(out _);var th=On(B(0,2,typeof(ThrowableItem)));h.Action();Assert.True(h.hasItem);
var k=B(3,0,typeof(DamageDealer));C<BoxCollider2D>(k).isTrigger=true;C<DamageDealer>(k).targetMask=2;On(k);
At(h,3);Engine.Step();Assert.False(h.hasItem);Assert.Null(th.transform.parent);}
}
