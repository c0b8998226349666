/*
 * Moves the camera past mission points so that GameManager spawns waves. The tests then clear each
 * wave with KillWave and check the wave list, the mission counter, the player's mission flag and
 * which boss comes out.
 */
using UnityEngine;
using Xunit;

public class WaveTests : SceneTest
{
    [Fact]
    public void Camera_past_a_mission_spawns_its_wave_by_halves_and_holds_the_player_until_cleared()
    {
        level.camera.transform.position = new Vector3(6, 1, -10);
        // One frame with the camera at x 6 is enough to start the first wave.
        EngineLoop.Frame(1 / 60f);
        // Three positions: one in the first half, the odd one over in the second.
        var first = Assert.Single(level.gm.ListEnemy);
        Assert.Equal(new Vector3(9, 0, 0), first.transform.position);
        Assert.True(player._isMission);
        // The second half does not appear while the first half still lives.
        Run(0.5f);
        Assert.Single(level.gm.ListEnemy);

        // Killing the first half brings out the remaining two enemies.
        KillWave();
        Assert.Equal(2, level.gm.ListEnemy.Count);
        Assert.Equal(new Vector3(3, 0.2f, 0), level.gm.ListEnemy[0].transform.position);
        Assert.Equal(new Vector3(10, -0.2f, 0), level.gm.ListEnemy[1].transform.position);
        Assert.Equal(1, level.gm.mission);
        Assert.True(player._isMission);

        Run(0.1f);
        KillWave();
        Assert.Empty(level.gm.ListEnemy);
        Assert.False(player._isMission);
    }

    [Fact]
    public void Clearing_mission_3_brings_out_the_boss_that_is_set_else_the_second_boss()
    {
        level.camera.transform.position = new Vector3(46, 0, -10);
        // Clears waves in 0.1-second rounds, at most thirty, until the boss is active.
        for (int i = 0; i < 30 && !level.boss.gameObject.activeSelf; i++)
        {
            Run(0.1f);
            KillWave();
        }
        Assert.True(level.boss.gameObject.activeSelf);
        Assert.Equal(3, level.gm.mission);
        Run(0.1f);
        Assert.Same(level.boss, BossControl.Instance);
        Assert.True(level.boss._mau.gameObject.activeSelf);
        Assert.Equal(1, level.boss._mau.Mau.fillAmount);

        // Boss2 clears bioss and sets noss, so the next CheckMission brings out the second boss
        // instead.
        var boss2 = Boss2();
        level.gm.CheckMission();
        Assert.True(boss2.gameObject.activeSelf);
        Run(0.1f);
        Assert.True(boss2._mau.gameObject.activeSelf);
    }
}
