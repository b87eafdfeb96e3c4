/*
 * Checks chests that open a dialog showing an unlocked skin. LoadLevel registers a builder for the
 * scene "Level" and loads it, creating a GameManager with three skins, a DialogSystem holding the
 * ChestDialog view, and chests 5 units apart, then places the player. Touch moves the player onto
 * a chest, steps once, and reads the skin id from the dialog title. The static fields keep the
 * current level's objects and are replaced by each LoadLevel.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ChestTests : Run
{
    /// <summary>
    /// A destroyed chest compares equal to null under Unity's overloaded == operator.
    /// </summary>
    static Chest[] chests;
    static ChestDialog dialog;
    static GameObject player;

    static void LoadLevel(int chestCount)
    {
        // The builder runs on each load of "Level", so a second LoadLevel rebuilds the scene and
        // must take its state from saved data.
        Engine.RegisterScene("Level", () =>
        {
            GameObject manager = Host.Make(0, null, typeof(GameManager));
            for (int i = 0; i < 3; i++)
                manager.Get<GameManager>().skins.Add(new SkinViewData { id = i, name = i.ToString(), preview = new GameObject() });
            manager.On();
            GameObject dialogs = Host.Make(0, null, typeof(DialogSystem));
            GameObject view = Host.Make(0, dialogs.transform, typeof(Animation), typeof(Text), typeof(ChestDialog));
            view.Get<Animation>().AddClip(new AnimationClip { length = 1 }, "ChestDialog Open");
            dialog = view.Get<ChestDialog>().Set("animation", view.Get<Animation>()).Set("titleText", view.Get<Text>())
                .Set("container", new GameObject("Container", typeof(RectTransform)).transform);
            dialogs.On();
            chests = Enumerable.Range(0, chestCount).Select(i =>
            {
                GameObject chest = Host.Make(i * 5, null, typeof(BoxCollider2D), typeof(Chest));
                chest.Get<BoxCollider2D>().isTrigger = true;
                chest.Get<Chest>().Set("id", i).Set("content", chest.transform);
                return chest.On().Get<Chest>();
            }).ToArray();
        });
        SceneManager.LoadScene("Level");
        // Layer 1 marks the player; x of -9 keeps it clear of every chest at 0, 5, 10 and on.
        player = Host.Body(-9, 1).On();
    }

    static int Touch(int chest)
    {
        player.transform.position = chests[chest].transform.position;
        Engine.Step();
        // Skin names are their ids as text, so the title parses back to the id.
        return int.Parse(dialog.GetComponent<Text>().text);
    }

    [Fact]
    public void ChestUnlocksSkin()
    {
        LoadLevel(2);
        int skin = Touch(0);
        True(chests[0] == null);
        Engine.Run(1.2f);
        // Time is stopped, yet the one-second open clip has reached its end, so it advanced on
        // unscaled time and was clamped at its length.
        Equal((0f, 1f), (Time.timeScale, dialog.GetComponent<Animation>()["ChestDialog Open"].time));
        dialog.OnResumeClicked();
        Equal(1, Time.timeScale);
        True(SoundManager.Instance.GetComponent<AudioSource>().isPlaying);
        // After a reload the opened skin must be saved and the opened chest must load inactive.
        LoadLevel(2);
        Equal(new[] { skin }, GameManager.Data.openedSkins);
        False(chests[0].gameObject.activeSelf);
        True(chests[1].gameObject.activeSelf);
    }

    [Fact]
    public void EachSkinOnceThenChestsHide()
    {
        LoadLevel(4);
        var skins = new HashSet<int>();
        // Three chests and three skins: each touch must yield a different skin.
        for (int i = 0; i < 3; i++)
        {
            skins.Add(Touch(i));
            dialog.OnResumeClicked();
        }
        Equal(3, skins.Count);
        // With every skin opened, all four chests, including the fourth never touched, load
        // inactive.
        LoadLevel(4);
        All(chests, c => False(c.gameObject.activeSelf));
    }
}
