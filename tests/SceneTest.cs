using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts keep static Instances and the stand-in one scene: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads the first level's scene afresh, as the example does, and runs it on frames.
/// </summary>
public abstract class SceneTest
{
    const float Step = 1 / 60f;
    protected readonly Level level;
    readonly StringWriter speaker = new StringWriter();

    protected SceneTest()
    {
        EngineLoop.Clear();
        UnityEngine.Random.InitState(7);
        Console.SetOut(speaker);
        level = Level.Build();
    }

    protected PlayerControl player => level.player;
    protected float PlayerFill => player._mau.Mau.fillAmount;

    protected static void Run(float seconds)
    {
        for (float t = 0; t < seconds; t += Step)
        {
            EngineLoop.Frame(Step);
        }
    }

    /// <summary>Runs frames until the condition holds, for at most the given seconds of frames.</summary>
    protected static bool RunUntil(Func<bool> condition, float seconds = 5)
    {
        for (float t = 0; t < seconds && !condition(); t += Step)
        {
            EngineLoop.Frame(Step);
        }
        return condition();
    }

    protected bool Heard(string sound) => speaker.ToString().Split('\n').Contains("sound: " + sound);

    protected void Forget() => speaker.GetStringBuilder().Clear();

    protected EnemyControl Spawn(float dx, float y)
    {
        var gob = (GameObject)UnityEngine.Object.Instantiate(level.enemy, new Vector3(player.transform.position.x + dx, y, 0), Quaternion.identity);
        return gob.GetComponent<EnemyControl>();
    }

    protected static void Kill(EnemyControl enemy)
    {
        while (enemy.stt != EnemyControl.status.die)
        {
            enemy.hit(Vector2.zero);
        }
    }

    protected void KillWave()
    {
        foreach (var enemy in level.gm.ListEnemy.ToArray())
        {
            Kill(enemy.GetComponent<EnemyControl>());
        }
    }

    /// <summary>The second level's boss, as its scene wires it, set on GameManager in place of the first.</summary>
    protected Boss2Control Boss2()
    {
        var boss = Level.Add<Boss2Control>("Boss2", false);
        boss._ani = boss.gameObject.AddComponent<Animator>();
        boss._ani.SetClip("attack1", 1, (0.5f, "checkAttack"), (1, "OutAttack"));
        boss._ani.SetClip("die", 1);
        boss.Origin = Level.Child(boss, "Origin", Vector3.zero);
        boss.Target = Level.Child(boss, "Target", new Vector3(1.2f, 0, 0));
        boss.hp = 3;
        boss.rnd = 2;
        boss._mau = Level.Bar("Boss2Bar", false);
        boss._over = level.over;
        level.gm.bioss = null;
        level.gm.noss = boss;
        return boss;
    }
}
