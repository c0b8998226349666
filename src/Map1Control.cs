/*
 * Spawns enemy waves as the camera scrolls. When the camera passes the x threshold for the current
 * mission, Update spawns the first half of that mission's positions and locks the player with
 * _isMission. GameManager.CheckMission calls CreateEnemy again when those enemies die, spawning
 * the rest and advancing mission. GameManager._isFinish records which half comes next.
 */
using UnityEngine;

public class Map1Control : MonoBehaviour
{
    /// <summary>
    /// Spawn offsets for missions 0, 1 and 2. Each x is added to the camera's x, and each y is used
    /// as is.
    /// </summary>
    public Vector2[] Pos1, Pos2, Pos3;
    /// <summary>
    /// Camera x threshold for each mission index.
    /// </summary>
    public float[] PosMission;
    public GameObject Enemy;
    // Update is called once per frame
    void Update()
    {
        if (GameManager.Instance.mission < PosMission.Length)
        {
            if (Camera.main.transform.position.x > PosMission[GameManager.Instance.mission])
            {
                // _isFinish 0 means no half wave is pending, so this spawns once per mission;
                // CreateEnemy sets it to 1.
                if (GameManager.Instance._isFinish == 0)
                {
                    CreateEnemy();
                    PlayerControl.Instance._isMission = true;
                }
            }
        }
    }
    public void CreateEnemy()
    {
        if (GameManager.Instance.mission == 0)
        {
            if (GameManager.Instance._isFinish == 0)
            {
                GameManager.Instance._isFinish++;
                // First half uses indices below Length / 2. Example: length 5 spawns 0 and 1 here,
                // and the second call spawns 2, 3 and 4.
                for (int i = 0; i < Pos1.Length / 2; i++)
                {
                    GameObject gob = (GameObject)Instantiate(Enemy, new Vector2(Camera.main.transform.position.x, 0) + Pos1[i], Quaternion.identity);
                    GameManager.Instance.ListEnemy.Add(gob);
                }
            }
            else
            {
                GameManager.Instance._isFinish = 0;
                for (int i = Pos1.Length / 2; i < Pos1.Length; i++)
                {
                    GameObject gob = (GameObject)Instantiate(Enemy, new Vector2(Camera.main.transform.position.x, 0) + Pos1[i], Quaternion.identity);
                    GameManager.Instance.ListEnemy.Add(gob);
                }
                // Advancing here means that, after the third mission's second half is cleared,
                // CheckMission sees mission 3 and activates the boss.
                GameManager.Instance.mission += 1;
            }
        }
        else if (GameManager.Instance.mission == 1)
        {
            if (GameManager.Instance._isFinish == 0)
            {
                GameManager.Instance._isFinish++;
                for (int i = 0; i < Pos2.Length / 2; i++)
                {
                    GameObject gob = (GameObject)Instantiate(Enemy, new Vector2(Camera.main.transform.position.x, 0) + Pos2[i], Quaternion.identity);
                    GameManager.Instance.ListEnemy.Add(gob);
                }
            }
            else
            {
                GameManager.Instance._isFinish = 0;
                for (int i = Pos2.Length / 2; i < Pos2.Length; i++)
                {
                    GameObject gob = (GameObject)Instantiate(Enemy, new Vector2(Camera.main.transform.position.x, 0) + Pos2[i], Quaternion.identity);
                    GameManager.Instance.ListEnemy.Add(gob);
                }
                GameManager.Instance.mission += 1;
            }
        }
        else if (GameManager.Instance.mission == 2)
        {
            if (GameManager.Instance._isFinish == 0)
            {
                GameManager.Instance._isFinish++;
                for (int i = 0; i < Pos3.Length / 2; i++)
                {
                    GameObject gob = (GameObject)Instantiate(Enemy, new Vector2(Camera.main.transform.position.x, 0) + Pos3[i], Quaternion.identity);
                    GameManager.Instance.ListEnemy.Add(gob);
                }
            }
            else
            {
                GameManager.Instance._isFinish = 0;
                for (int i = Pos3.Length / 2; i < Pos3.Length; i++)
                {
                    GameObject gob = (GameObject)Instantiate(Enemy, new Vector2(Camera.main.transform.position.x, 0) + Pos3[i], Quaternion.identity);
                    GameManager.Instance.ListEnemy.Add(gob);
                }
                GameManager.Instance.mission += 1;
            }
        }
    }
}
