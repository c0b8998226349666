/*
 * Holds the list of living wave enemies and the mission counters shared with Map1Control. It
 * decides what follows when a wave is cleared, and also pauses the game.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public List<GameObject> ListEnemy;
    public int mission;
    public int _isFinish = 0;
    public Map1Control map;
    public BossControl bioss;
    public Boss2Control noss;
    public GameObject PausePanel;
    // Use this for initialization
    void Start()
    {
        Instance = this;
        ListEnemy = new List<GameObject>();
    }

    public void CheckMission()
    {
        // When the list empties, _isFinish == 1 means only the first half of a wave was spawned,
        // so the second half comes next. Otherwise missions 0-2 unlock the player, and mission 3
        // or above activates a boss: bioss if assigned, else noss.
        if (ListEnemy.Count <= 0)
        {
            if (_isFinish == 1)
            {
                map.CreateEnemy();
            }
            else
            {
                if (mission < 3)
                {
                    PlayerControl.Instance._isMission = false;
                }
                else
                {
                    if (bioss != null)
                    {
                        bioss.gameObject.SetActive(true);
                    }
                    else
                    {
                        noss.gameObject.SetActive(true);
                    }
                }
            }
        }
    }
    public void PauseButton()
    {
        PausePanel.SetActive(true);
        // Freezes scaled time until something restores timeScale.
        Time.timeScale = 0;
        AudioControl.Instance.OppenSound("bt");
    }
}
