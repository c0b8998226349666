/*
 * Drives enemies through the shared scene harness. Each test spawns enemies at an offset from the
 * player's x, steps frames with Run and RunUntil, and then checks the enemy's state, animator
 * clip, facing, hp, the player's bar, wave membership and the sounds written to the console.
 * Random is seeded in the harness, so a draw gives the same result on every run.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : SceneTest
{
    [Fact]
    public void Enemy_runs_at_the_player_strikes_idles_and_strikes_again()
    {
        Run(0.1f);
        var enemy = Spawn(4, 0);
        Run(0.2f);
        Assert.InRange(enemy.hp, 4, 5);
        Assert.Equal("run", enemy._ani.CurrentClip);
        // The enemy spawns 4 units to the player's right, so running at the player faces it 180
        // degrees about y. The last test shows the other side, where facing right is 0.
        Assert.Equal(180, enemy.transform.eulerAngles.y);
        Assert.True(enemy.transform.position.x < player.transform.position.x + 4);

        // RunUntil gives up after 5 seconds of frames by default, and then returns false.
        Assert.True(RunUntil(() => enemy.stt == EnemyControl.status.attack));
        Assert.True(Mathf.Abs(enemy.transform.position.x - player.transform.position.x) < 1.5f);
        Assert.True(RunUntil(() => enemy.stt == EnemyControl.status.idle));
        // One strike takes the bar from 1 to 0.9, compared to three decimals.
        Assert.Equal(0.9f, PlayerFill, 3);
        Assert.True(Heard("zom1") && Heard("playerhit"));

        Assert.True(RunUntil(() => enemy.stt == EnemyControl.status.attack, 1.1f));
        // A second strike drops the bar to about 0.8, below 0.85.
        Assert.True(RunUntil(() => PlayerFill < 0.85f, 0.5f));
    }

    [Fact]
    public void Enemy_hit_plays_hit_with_its_effect_and_the_killing_hit_takes_it_out_of_the_wave()
    {
        Run(0.1f);
        var enemy = Spawn(5, 0);
        // The enemy is added to the wave list by hand and the player is flagged as in a mission,
        // so its death can be seen to clear both.
        level.gm.ListEnemy.Add(enemy.gameObject);
        player._isMission = true;
        Run(0.1f);

        enemy.hit(new Vector2(7, 0.5f));
        Assert.Equal(EnemyControl.status.hit, enemy.stt);
        Assert.Equal("hit", enemy._ani.CurrentClip);
        // The effect appears at the point passed to hit, not at the enemy.
        Assert.Equal(new Vector3(7, 0.5f, 0), GameObject.Find("HitEffect(Clone)").transform.position);
        Assert.True(Heard("zom3"));
        Assert.True(RunUntil(() => enemy.stt == EnemyControl.status.run, 0.5f));

        Kill(enemy);
        Assert.Equal("die", enemy._ani.CurrentClip);
        Assert.Empty(level.gm.ListEnemy);
        Assert.False(player._isMission);
        Assert.True(Heard("zom2"));
        // The body stays at least 1.5 seconds and is gone by 2.2 seconds.
        Run(1.5f);
        Assert.NotNull(GameObject.Find("Enemy(Clone)"));
        Run(0.7f);
        Assert.Null(GameObject.Find("Enemy(Clone)"));
    }

    [Fact]
    public void Enemy_rules_variant_range_dead_hits_drops_and_walking_off()
    {
        Run(0.1f);
        // The loaded level is set before each Spawn: level 0 gives animator value 0 and hp 3, and
        // level 9 gives 3 and hp 6.
        Application.loadedLevel = 0;
        var weak = Spawn(8, 0);
        Run(0.1f);
        Application.loadedLevel = 9;
        var strong = Spawn(8, 0);
        Run(0.1f);
        Assert.Equal((0, 3), ((int)weak._ani.GetFloat("enemy"), weak.hp));
        Assert.Equal((3, 6), ((int)strong._ani.GetFloat("enemy"), strong.hp));

        // A dead enemy hit again leaves the wave, the sounds and its clip alone.
        level.gm.ListEnemy.Add(strong.gameObject);
        Kill(weak);
        // Clears the captured console, so Heard sees only what the extra hit plays.
        Forget();
        weak.hit(new Vector2(1, 1));
        Assert.Single(level.gm.ListEnemy);
        Assert.Equal("die", weak._ani.CurrentClip);
        Assert.False(Heard("zom2") || Heard("zom3"));
        Assert.Null(GameObject.Find("HitEffect(Clone)"));

        // One kill in four drops the item, as the draw falls.
        int drops = 0;
        // Forty kills at one in four average ten drops, and 4 to 18 allows for the spread.
        for (int i = 0; i < 40; i++)
        {
            Kill(Spawn(8, 0));
            var item = GameObject.Find("Item(Clone)");
            if (item != null)
            {
                drops++;
                // Renaming the counted item keeps the next Find from seeing it again.
                item.name = "counted";
            }
        }
        Assert.InRange(drops, 4, 18);

        // An idle enemy whose player walks off runs again and drops its queued strike.
        var near = Spawn(1, 0);
        Assert.True(RunUntil(() => near._ani.CurrentClip == "idle"));
        player.transform.position += new Vector3(5, 0, 0);
        Run(1.2f);
        Assert.Equal(EnemyControl.status.run, near.stt);
        Assert.Equal(0, near.transform.eulerAngles.y);
    }
}
