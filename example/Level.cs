/*
 * Build makes each object through the Add, Child, Prefab and Bar helpers, wires the public fields
 * the scripts read, and returns a Level holding the pieces callers need. Objects join the engine's
 * list as soon as they are created, but no Start runs before the first frame. So the order of
 * steps matters only where a field needs an object made earlier: the result screen comes before
 * the player and boss that hold it, and the enemy prefab before the map that is given it.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The first level's scene as the editor holds it: its objects, their components and the fields
/// wired in the inspector. Art is left out; clip lengths and event times are this scene's own.
/// </summary>
public class Level
{
    /// <summary>
    /// AudioControl.OppenSound matches these against each AudioClip's name, so a sound the scripts
    /// ask for that is missing from this list is simply not played.
    /// </summary>
    public static readonly string[] Sounds = { "zom1", "zom2", "zom3", "playerhit", "da", "bua", "hulkatt", "at1", "hulkfin", "bt" };
    public Camera camera;
    public GameManager gm;
    public Map1Control map;
    public BossControl boss;
    public PlayerControl player;
    public ManaUIControl mana;
    public OverControl over;
    public GameObject enemy;

    /// <summary>
    /// The frame loop skips inactive objects, so their Start and Update wait until something calls
    /// SetActive(true).
    /// </summary>
    public static T Add<T>(string name, bool active = true) where T : Component, new()
    {
        var go = new GameObject(name);
        go.SetActive(active);
        return go.AddComponent<T>();
    }

    public static Transform Child(Component parent, string name, Vector3 local, bool active = true)
    {
        var child = new GameObject(name);
        child.SetActive(active);
        // The parent is set before localPosition because the parent setter keeps the world
        // position by rewriting the local one, so the offset must come after it. Example: under
        // the boss at (52, 0.15, 0), local (-1, 0, 0) puts Target at world (51, 0.15, 0).
        child.transform.parent = parent.transform;
        child.transform.localPosition = local;
        return child.transform;
    }

    /// <summary>A prefab: an inactive object that only Instantiate's copies bring to life.</summary>
    public static GameObject Prefab(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    public static MauUIControl Bar(string name, bool active)
    {
        var bar = Add<MauUIControl>(name, active);
        bar.Mau = bar.gameObject.AddComponent<UISprite>();
        return bar;
    }

    public static Level Build()
    {
        var l = new Level();
        Application.loadedLevel = 3;
        l.camera = Add<Camera>("Main Camera");
        l.camera.transform.position = new Vector3(0, 0, -10);
        var audio = Add<AudioControl>("Audio");
        audio._audio = audio.gameObject.AddComponent<AudioSource>();
        audio.clips = Sounds.Select(n => new AudioClip(n)).ToArray();

        // OverControl.init indexes this array, so 0 must be Win and 1 Lose.
        l.over = Add<OverControl>("Over", false);
        l.over.Panel = new[] { Child(l.over, "Win", Vector3.zero, false).gameObject, Child(l.over, "Lose", Vector3.zero, false).gameObject };
        l.player = Add<PlayerControl>("Player");
        l.player.gameObject.layer = 8;
        l.player.gameObject.AddComponent<BoxCollider2D>();
        // PlayerControl copies hp at Start and each Hit removes one point, so one hit leaves 9/10
        // and the tenth shows the lost panel.
        l.player.hp = 10;
        l.player._mau = Bar("PlayerBar", true);
        l.player._over = l.over;
        l.mana = Add<ManaUIControl>("ManaBar");
        l.mana.Mau = l.mana.gameObject.AddComponent<UISprite>();

        // Instantiate remaps fields only to objects inside the copied tree, so each enemy copy
        // gets its own Animator and HitCheck child, while item and _eefhit keep pointing at these
        // shared prefabs.
        l.enemy = Prefab("Enemy");
        var enemy = l.enemy.AddComponent<EnemyControl>();
        enemy._ani = l.enemy.AddComponent<Animator>();
        enemy._ani.SetClip("run", 0.6f);
        // An event fires in the frame whose time step passes it: CheckAttack fires 0.4 s in, and
        // OutAttack once 0.8 s has gone by. Clips neither loop nor stop, so run or idle plays
        // until a script starts another clip.
        enemy._ani.SetClip("attack", 0.8f, (0.4f, "CheckAttack"), (0.8f, "OutAttack"));
        enemy._ani.SetClip("idle", 0.6f);
        enemy._ani.SetClip("hit", 0.4f, (0.4f, "OutHit"));
        enemy._ani.SetClip("die", 1, (1, "Destroydelay"));
        enemy.HitCheck = Child(enemy, "HitCheck", new Vector3(1, 0, 0));
        enemy.item = Prefab("Item");
        enemy._eefhit = Prefab("HitEffect");

        l.boss = Add<BossControl>("Boss", false);
        l.boss.transform.position = new Vector3(52, 0.15f, 0);
        l.boss._ani = l.boss.gameObject.AddComponent<Animator>();
        l.boss._ani.SetClip("move", 0.6f);
        l.boss._ani.SetClip("idle", 0.6f);
        l.boss._ani.SetClip("dam", 1, (0.5f, "CheckAttack"), (1, "OutAttack"));
        l.boss._ani.SetClip("da", 0.8f, (0.4f, "CheckAttack"), (0.8f, "OutAttack"));
        l.boss._ani.SetClip("bua", 1.2f, (0.6f, "CheckBua"), (1.2f, "OutAttack"));
        l.boss._ani.SetClip("tay", 1.2f, (0.6f, "CreatTay"), (1.2f, "OutAttack"));
        l.boss._ani.SetClip("mom", 1, (1, "OutAttack"));
        l.boss._ani.SetClip("hit", 0.8f);
        l.boss.Origin = Child(l.boss, "Origin", Vector3.zero);
        l.boss.Target = Child(l.boss, "Target", new Vector3(-1, 0, 0));
        // The two markers sit 2 and 4 units out on the same side as Target, and the tests expect
        // one Tay copy at each.
        l.boss.PosTay = new[] { Child(l.boss, "PosTay1", new Vector3(-2, 0, 0)), Child(l.boss, "PosTay2", new Vector3(-4, 0, 0)) };
        l.boss.tay = Prefab("Tay");
        l.boss.hp = 10;
        l.boss.rnd = 5;
        l.boss._mau = Bar("BossBar", false);
        l.boss._over = l.over;

        l.gm = Add<GameManager>("GameManager");
        l.gm.PausePanel = new GameObject("PausePanel");
        l.gm.PausePanel.SetActive(false);
        l.gm.bioss = l.boss;
        l.map = l.gm.map = l.gm.gameObject.AddComponent<Map1Control>();
        l.map.Enemy = l.enemy;
        l.map.PosMission = new float[] { 5, 25, 45 };
        l.map.Pos1 = new[] { new Vector2(3, 0), new Vector2(-3, 0.2f), new Vector2(4, -0.2f) };
        l.map.Pos2 = new[] { new Vector2(3, 0.3f), new Vector2(-3, 0), new Vector2(4, 0.1f), new Vector2(-4, -0.3f) };
        l.map.Pos3 = new[] { new Vector2(3, -0.1f), new Vector2(-3, 0.3f), new Vector2(4, 0), new Vector2(-4, 0.2f) };
        return l;
    }
}
