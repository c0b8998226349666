using System;
using UnityEngine;

// The engine's part: loads the first level's scene, walks the player on past the first PosMission
// with the camera following, and runs frames until the result screen shows or 120 s have passed.
// Everything that happens comes from the game's scripts.
var level = Level.Build();
float x = level.map.PosMission[0] + 1;
level.player.transform.position = new Vector3(x, 0, 0);
level.camera.transform.position = new Vector3(x, 0, -10);
for (float report = 0; !level.over.gameObject.activeSelf && Time.time < 120;)
{
    EngineLoop.Frame(1 / 60f);
    if (Time.time >= report)
    {
        report += 1;
        Console.WriteLine($"t={Time.time:0.0}s camera x={Camera.main.transform.position.x:0.0} mission={level.gm.mission} enemies={level.gm.ListEnemy.Count} player health={level.player._mau.Mau.fillAmount:0.00}");
    }
}
Console.WriteLine(!level.over.gameObject.activeSelf ? "no result after 120 s" : level.over.Panel[0].activeSelf ? "result: won" : "result: lost");
