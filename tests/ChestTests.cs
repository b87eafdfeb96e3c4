using System.Linq;using UnityEngine;using UnityEngine.UI;using Xunit;
public class ChestTests{
static Chest[] c;static ChestDialog d;static Text X;static Transform R;const string K="ChestDialog Open";
static Transform Load(int n){Engine.RegisterScene("L",()=>{var g=Host.Make("G",0,0,null,typeof(GameManager));for(int i=0;i<3;i++)g.GetComponent<GameManager>().skins.Add(new SkinViewData{id=i,name="S"+i,preview=new GameObject("P")});g.SetActive(true);
var s=Host.Make("D",0,0,null,typeof(DialogSystem));var o=Host.Make("CD",0,0,s.transform,typeof(Animation),typeof(Text),typeof(ChestDialog));var a=o.GetComponent<Animation>();a.AddClip(new AnimationClip{length=1},K);R=new GameObject("R",typeof(RectTransform)).transform;
d=o.GetComponent<ChestDialog>().Set("animation",a).Set("titleText",X=o.GetComponent<Text>()).Set("container",R);s.SetActive(true);Host.Make("S",0,0,null,typeof(SoundManager)).SetActive(true);
c=new Chest[n];for(int i=0;i<n;i++){var h=Host.Make("C",i*5,0,null,typeof(BoxCollider2D),typeof(Chest));h.GetComponent<BoxCollider2D>().isTrigger=true;c[i]=h.GetComponent<Chest>().Set("id",i).Set("content",h.transform);h.SetActive(true);}});
UnityEngine.SceneManagement.SceneManager.LoadScene("L");var p=Host.Make("B",-9,0,null,typeof(Rigidbody2D),typeof(BoxCollider2D));p.SetActive(true);return p.transform;}
static string Touch(Transform p,int i){p.position=c[i].transform.position;Engine.Step();return X.text;}
// A touched chest goes; a paused dialog unlocks a skin; in a new scene it is saved and the chest stays hidden.
[Fact]public void TouchOpensSkin(){Host.NewRun();var p=Load(2);int id=int.Parse(Touch(p,0).Substring(1));Assert.True(c[0]==null&&R.childCount==1);
Engine.Run(1.2f);Assert.Equal(0,Time.timeScale);Assert.Equal(1,d.GetComponent<Animation>()[K].time);
d.OnResumeClicked();Assert.Equal(1,Time.timeScale);Assert.True(Object.FindObjectOfType<AudioSource>().isPlaying&&!d.gameObject.activeSelf);
Load(2);Assert.Equal(new[]{id},GameManager.Data.openedSkins);Assert.False(c[0].gameObject.activeSelf);Assert.True(c[1].gameObject.activeSelf);}
// Three chests give the three skins, each once; then every chest, even the unopened one, hides.
[Fact]public void EachSkinOnceThenChestsHide(){Host.NewRun();var p=Load(4);Assert.Equal(3,new[]{0,1,2}.Select(i=>{var t=Touch(p,i);d.OnResumeClicked();return t;}).Distinct().Count());
Load(4);Assert.All(c,x=>Assert.False(x.gameObject.activeSelf));}
}
