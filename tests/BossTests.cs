using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests : SceneTest
{
    BossControl boss => level.boss;

    /// <summary>
    /// The boss is activated only after both are placed, so its Start on the next frame sees these
    /// positions; y 0.15 matches the boss's height in Level.
    /// </summary>
    void Meet(Component bossOf, float dx)
    {
        player.transform.position = new Vector3(48, 0, 0);
        bossOf.transform.position = new Vector3(48 + dx, 0.15f, 0);
        bossOf.gameObject.SetActive(true);
    }

    [Fact]
    public void Boss_chases_strikes_idles_then_moves_again()
    {
        boss.rnd = 1;
        Meet(boss, 4);
        Assert.True(RunUntil(() => boss._ani.CurrentClip == "dam"));
        Assert.True(Mathf.Abs(boss.transform.position.x - player.transform.position.x) < 1);
        Assert.True(RunUntil(() => boss._ani.CurrentClip == "idle"));
        Assert.Equal(0.9f, PlayerFill, 3);
        Assert.True(Heard("da"));
        Run(1);
        Assert.Equal("idle", boss._ani.CurrentClip);
        Assert.True(RunUntil(() => boss._ani.CurrentClip != "idle", 0.3f));
    }

    [Fact]
    public void Boss_hits_lower_its_bar_the_emptying_hit_plays_its_death_and_wins_once()
    {
        Meet(boss, 6);
        Run(0.1f);
        boss.hit();
        // The boss also has 10 points in Level, so one hit gives 0.9 and the next nine empty the
        // bar.
        Assert.Equal(0.9f, boss._mau.Mau.fillAmount, 3);
        for (int i = 0; i < 9; i++)
        {
            boss.hit();
        }
        Assert.Equal("hit", boss._ani.CurrentClip);
        Assert.Equal(0, boss._mau.Mau.fillAmount);
        Assert.True(level.over.gameObject.activeSelf);
        Assert.True(level.over.Panel[0].activeSelf);
        Assert.False(level.over.Panel[1].activeSelf);
        var at = boss.transform.position;
        Run(1);
        Assert.Equal(at, boss.transform.position);

        // The result screen is hidden again and the boss hit once more, to check that the win is
        // shown only once.
        level.over.gameObject.SetActive(false);
        boss.hit();
        Assert.False(level.over.gameObject.activeSelf);
    }

    /// <summary>Plays an attack clip from a standing start and runs it for the given seconds.</summary>
    void Strike(string clip, float yaw, float seconds)
    {
        // Strike cancels the pending Move call and clears the move and idle flags before forcing
        // the clip from time 0. The seconds must pass the clip's events; for example, 1.3 s passes
        // bua's events at 0.6 and 1.2.
        boss.CancelInvoke("Move");
        boss._isMove = boss._isIdle = false;
        boss.transform.eulerAngles = new Vector3(0, yaw, 0);
        boss._ani.Play(clip, 0, 0);
        Run(seconds);
    }

    [Fact]
    public void Boss_attacks_by_clip_bua_hits_ahead_tay_spawns_at_each_marker_da_reaches_1_5()
    {
        Meet(boss, 6);
        Run(0.1f);
        // The boss is at x 54 and the player at 48, and at yaw 0 Target lies toward lower x. So
        // the player is ahead and loses one point, while a boss turned 180 faces away and the fill
        // stays 0.9.
        Strike("bua", 0, 1.3f);
        Assert.Equal(0.9f, PlayerFill, 3);
        Assert.True(Heard("bua"));
        Strike("bua", 180, 1.3f);
        Assert.Equal(0.9f, PlayerFill, 3);

        Strike("tay", 0, 0.7f);
        // GameObject.Find returns the first active match, so renaming the first copy lets the
        // second Find return the other one.
        var first = GameObject.Find("Tay(Clone)");
        first.name = "first";
        var tays = new[] { first, GameObject.Find("Tay(Clone)") }.Select(t => t.transform.position.x);
        Assert.Equal(boss.PosTay.Select(t => t.position.x).OrderBy(x => x), tays.OrderBy(x => x));

        // The player's y lands at 0 and its box is 1 wide, so its near edge is 1.4 and then 1.6
        // from the boss. The first da takes the fill from 0.9 to 0.8, and the second misses.
        foreach (var (dx, fill) in new[] { (1.9f, 0.8f), (2.1f, 0.8f) })
        {
            player.transform.position = boss.transform.position - new Vector3(dx, 0.15f, 0);
            Strike("da", 0, 0.5f);
            Assert.Equal(fill, PlayerFill, 3);
        }
    }

    [Fact]
    public void Boss_rules_fixed_spot_against_chase_and_idle_left_when_the_player_leaves()
    {
        level.camera.transform.position = new Vector3(46, 0, -10);
        player.transform.position = new Vector3(44, 0, 0);
        boss.rnd = 5;
        // Tries seeds 0 to 99 for the first whose first Random.Range(0, 5) is 3 or 4, then reseeds
        // with it so that draw comes up first again.
        int seed = Enumerable.Range(0, 100).First(s =>
        {
            Random.InitState(s);
            return Random.Range(0, 5) >= 3;
        });
        Random.InitState(seed);
        boss.gameObject.SetActive(true);
        Assert.True(RunUntil(() => boss._ani.CurrentClip == "tay" || boss._ani.CurrentClip == "mom", 8));
        Assert.InRange(boss.transform.position.x, 48.9f, 50.1f);

        boss._isMove = false;
        player.transform.position = boss.transform.position - new Vector3(0.5f, 0.15f, 0);
        boss.gameObject.SendMessage("OutAttack");
        Run(0.1f);
        Assert.Equal("idle", boss._ani.CurrentClip);
        player.transform.position += new Vector3(0, 1, 0);
        Run(0.05f);
        Assert.Equal("move", boss._ani.CurrentClip);
        Assert.False(boss._isIdle);
    }

    [Fact]
    public void Boss2_chases_strikes_with_attack1_dies_and_wins_once()
    {
        var boss2 = Boss2();
        Meet(boss2, 4);
        Assert.True(RunUntil(() => boss2._ani.CurrentClip == "attack1"));
        Assert.True(Heard("hulkatt"));
        Assert.True(RunUntil(() => boss2._ani.CurrentClip == "idle"));
        Assert.Equal(0.9f, PlayerFill, 3);
        Assert.True(Heard("at1"));

        for (int i = 0; i < 3; i++)
        {
            boss2.hit();
        }
        Assert.Equal("die", boss2._ani.CurrentClip);
        Assert.True(Heard("hulkfin"));
        Assert.Equal(0, boss2._mau.Mau.fillAmount);
        Assert.True(level.over.Panel[0].activeSelf);
        level.over.gameObject.SetActive(false);
        boss2.hit();
        Assert.False(level.over.gameObject.activeSelf);
    }

    [Fact]
    public void Boss2_ray_is_as_long_as_origin_to_target_and_out_hit_moves_it_again()
    {
        var boss2 = Boss2();
        Meet(boss2, 6);
        Run(0.1f);
        boss2._isMove = false;
        boss2.transform.eulerAngles = new Vector3(0, 180, 0);
        // The player's 1-wide box puts its near edge at 1.1 and then 1.3 from boss2, so the first
        // check hits and the second leaves the fill at 0.9.
        foreach (var (dx, fill) in new[] { (1.6f, 0.9f), (1.8f, 0.9f) })
        {
            player.transform.position = boss2.transform.position - new Vector3(dx, 0.15f, 0);
            boss2.gameObject.SendMessage("checkAttack");
            Assert.Equal(fill, PlayerFill, 3);
        }

        for (int i = 0; i < 3; i++)
        {
            boss2.hit();
        }
        boss2.gameObject.SendMessage("OutHit");
        Assert.Equal("run", boss2._ani.CurrentClip);
        var at = boss2.transform.position;
        Run(0.2f);
        Assert.NotEqual(at, boss2.transform.position);
    }
}
