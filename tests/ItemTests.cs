/*
 * Checks Hands picking up, using, throwing and dropping items. Player builds a layer 1 body whose
 * child SkeletonRenderer holds one bone named hand, and Mine builds a layer 2 body with a
 * detector, damage dealer, ExplodingMine and an item component. Held items follow the hand bone's
 * world position.
 */
using Spine;
using Spine.Unity;

public class ItemTests : Run
{
    /// <summary>
    /// Moving this bone's WorldX moves the held item.
    /// </summary>
    static Bone hand;

    static Hands Player()
    {
        GameObject player = Host.Body(0, 1, typeof(PlayerHealth), typeof(Hands));
        SkeletonRenderer skeleton = Host.Make(0, player.transform, typeof(SkeletonRenderer)).On().Get<SkeletonRenderer>();
        skeleton.skeleton = new Skeleton { Bones = { (hand = new Bone { Name = "hand" }) } };
        skeleton.valid = true;
        player.Get<Hands>().boneName = "hand";
        // Hands pick up only from layer 2, where items are made.
        player.Get<Hands>().itemMask = 1 << 2;
        return player.On().Get<Hands>();
    }

    static GameObject Mine(float x, System.Type item, int targets)
    {
        GameObject mine = Host.Body(x, 2, typeof(FieldDetector), typeof(DamageDealer), typeof(SpriteRenderer), typeof(ExplodingMine), item);
        mine.Get<FieldDetector>().targetMask = targets;
        // Explosions reach layers 1 and 4, player and enemies; the layer 3 wall shelters the enemy
        // behind it.
        mine.Get<MineBase>().explosionMask = 1 << 1 | 1 << 4;
        mine.Get<MineBase>().obstacleMask = 1 << 3;
        return mine;
    }

    static void MoveTo(Component c, float x) => c.transform.position = new Vector3(x, 0);

    [Fact]
    public void HandsItemsMinesBomb()
    {
        Hands hands = Player();
        int changes = 0;
        hands.OnHandsChanged += (held, type) => changes++;
        Listener deaths = Listener.Make();
        GameObject shield = Host.Body(0, 2, typeof(Shield));
        BoxCollider2D hitbox = shield.Get<Shield>().hitbox = shield.AddComponent<BoxCollider2D>();
        // The hitbox is on only while the shield is held.
        hitbox.enabled = false;
        shield.On();
        // Mines at 19.6 and 29.6 react to the player; the bomb's detector is off, so only its
        // throw sets it off.
        GameObject armed = Mine(19.6f, typeof(MineItem), 1 << 1).On();
        GameObject taken = Mine(29.6f, typeof(MineItem), 1 << 1).On();
        GameObject bomb = Mine(60, typeof(BombItem), 0);
        bomb.Get<FieldDetector>().enabled = false;
        GameObject signal = Host.Make(0, bomb.transform, typeof(Signal));
        bomb.Get<BombItem>().Set("throwVelocity", new Vector2(5, 0)).detonationDelay = 1;
        bomb.On();
        // One enemy in the open at 51, one behind the wall at 54.
        GameObject near = Host.Body(51, 4, typeof(Enemy)).On();
        GameObject covered = Host.Body(55, 4, typeof(Enemy)).On();
        Host.Wall(54, 0, 0.2f, 2);

        hands.Action();
        Engine.Step();
        hand.WorldX = 2;
        Engine.Step();
        True(hitbox.enabled && shield.transform.position.x == 2);
        hands.Action();
        False(hitbox.enabled);
        // The mine picked up at 30 still exists a second after it was taken.
        MoveTo(hands, 30);
        Engine.Run(0.5f);
        hands.Action();
        Engine.Run(1);
        True(taken);
        hands.Action();
        MoveTo(hands, 20);
        // The armed mine at 19.6 is still there 0.9 seconds after the player reaches it and gone
        // by 1.1.
        Engine.Run(0.9f);
        True(armed);
        Engine.Run(0.2f);
        False(armed);
        MoveTo(hands, 60);
        // Facing left, the throw carries the bomb below x 56 within 0.5 seconds.
        hands.transform.localScale = new Vector3(-1, 1);
        hands.Action();
        Engine.Step();
        hands.Action();
        Engine.Run(0.5f);
        True(bomb.transform.position.x < 56 && signal.activeSelf);
        Engine.Run(0.6f);
        // The open enemy dies, the sheltered one lives, and exactly one death is heard.
        False(bomb || near);
        True(covered && deaths.heard == 1);
        Equal(6, changes);
    }

    [Fact]
    public void NothingInReach()
    {
        Hands hands = Player();
        // Any reported change fails, since the item 2 units away is out of reach.
        hands.OnHandsChanged += (held, type) => Fail("changed");
        Host.Body(2, 2, typeof(ThrowableItem)).On();
        hands.Action();
        False(hands.hasItem);
    }

    [Fact]
    public void ItemDroppedOnDeath()
    {
        Hands hands = Player();
        GameObject item = Host.Body(0, 2, typeof(ThrowableItem)).On();
        hands.Action();
        // Layer 0 spikes that hurt layer 1; the player's death drops the held item with no parent.
        GameObject spikes = Host.Body(3, 0, typeof(DamageDealer));
        spikes.Get<BoxCollider2D>().isTrigger = true;
        spikes.Get<DamageDealer>().targetMask = 1 << 1;
        spikes.On();
        MoveTo(hands, 3);
        Engine.Step();
        False(hands.hasItem);
        Null(item.transform.parent);
    }
}
