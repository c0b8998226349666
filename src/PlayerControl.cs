using UnityEngine;

/// <summary>
/// The player as the enemies and bosses see it: the target they aim at, its health and bar, and
/// the flags the waves and mana set. Its collider sits on layer 8, which their rays look for.
/// </summary>
public class PlayerControl : MonoBehaviour
{
    public static PlayerControl Instance;
    /// <summary>
    /// True while a wave is out; Map1Control sets it and GameManager clears it.
    /// </summary>
    public bool _isMission;
    public float manal;
    public float hp;
    float _hp;
    public MauUIControl _mau;
    public OverControl _over;
    // Use this for initialization
    void Start()
    {
        Instance = this;
        _hp = hp;
    }
    /// <summary>
    /// One point of health off; the hit that empties it shows the result screen lost, once.
    /// </summary>
    public void Hit()
    {
        if (_hp > 0)
        {
            _hp--;
            _mau.Change(_hp / hp);
            if (_hp <= 0)
            {
                _over.gameObject.SetActive(true);
                _over.init(1);
            }
        }
    }
}
