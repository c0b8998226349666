/*
 * Checks the player's health bar, the mana bar's refill and the pause button through the shared
 * scene harness, reading bar fills and Time.timeScale after stepped frames.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
    [Fact]
    public void Player_hit_takes_one_point_off_its_bar_and_the_last_shows_lost_once()
    {
        Run(0.1f);
        // Each Hit takes 0.1 off the bar, so ten hits empty it.
        player.Hit();
        Assert.Equal(0.9f, PlayerFill, 3);
        for (int i = 0; i < 9; i++)
        {
            player.Hit();
        }
        Assert.Equal(0, PlayerFill, 3);
        Assert.True(level.over.gameObject.activeSelf);
        Assert.True(level.over.Panel[1].activeSelf);
        Assert.False(level.over.Panel[0].activeSelf);

        // Hiding the over screen and hitting an empty bar again must leave it hidden.
        level.over.gameObject.SetActive(false);
        player.Hit();
        Assert.False(level.over.gameObject.activeSelf);
    }

    [Fact]
    public void Mana_takes_the_value_then_refills_from_0_to_1_over_40_seconds()
    {
        Run(0.1f);
        level.mana.Change(0.3f);
        Assert.Equal(0.3f, level.mana.Mau.fillAmount);
        // Twenty seconds after Change, the fill sits near half. The player's manal mirrors the
        // bar.
        Run(20);
        Assert.InRange(level.mana.Mau.fillAmount, 0.48f, 0.52f);
        Assert.Equal(level.mana.Mau.fillAmount, player.manal);
        Run(20.5f);
        Assert.Equal(1, level.mana.Mau.fillAmount);
        Assert.Equal(1, player.manal);
    }

    [Fact]
    public void Pause_shows_its_panel_and_stops_movement_timers_and_tweens()
    {
        Run(0.1f);
        var runner = Spawn(6, 0);
        var near = Spawn(1, 0);
        // Setting mana to 0 makes any refill during the pause visible.
        level.mana.Change(0);
        Assert.True(RunUntil(() => near._ani.CurrentClip == "idle"));

        level.gm.PauseButton();
        Assert.True(level.gm.PausePanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Heard("bt"));
        var at = runner.transform.position;
        float mana = level.mana.Mau.fillAmount;
        // During three seconds of paused frames, the runner does not move, the idle enemy does not
        // strike and mana does not refill.
        Run(3);
        Assert.Equal(at, runner.transform.position);
        Assert.Equal(EnemyControl.status.idle, near.stt);
        Assert.Equal(mana, level.mana.Mau.fillAmount);
    }
}
