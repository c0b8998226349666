/*
 * Drives a boss with five attack clips. Move picks an attack number and either chases the player
 * or heads for a random point near the camera, and Update steers there and calls Attack once
 * aligned. OutAttack then idles the boss before the next Move. CheckAttack, CreatTay and CheckBua
 * are the damaging or spawning steps of the attacks, acting on PlayerControl.Instance or on what a
 * ray hits. hit lowers health, feeds the bar in _mau, and at zero stops Update and runs Win.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class BossControl : MonoBehaviour
{
    public static BossControl Instance;
    public Animator _ani;
    /// <summary>
    /// Values 0-2 chase the player and 3 and above go to posMove. Attack maps 0-4 to clip names.
    /// </summary>
    int typeAttack;
    public bool _isMove, _isIdle;
    /// <summary>
    /// Target for point mode. Vector2.zero marks chase mode and selects Update's first branch.
    /// </summary>
    Vector2 posMove;
    public Transform Origin, Target;
    /// <summary>
    /// Spawn points for CreatTay, which creates one tay instance per entry.
    /// </summary>
    public Transform[] PosTay;
    public GameObject tay;
    public float hp;
    float _hp;
    public MauUIControl _mau;
    public int rnd;
    bool _isdie;
    public OverControl _over;
    // Use this for initialization
    void Start()
    {
        Instance = this;
        _ani.Play("move", 0, 0);
        Move();
        _hp = hp;
        _mau.gameObject.SetActive(true);
    }

    // Update is called once per frame.
    void Update()
    {
        if (_isdie)
        {
            return;
        }
        // Same leave-early rule as in chase: if the player is more than 1 unit away horizontally
        // or 0.1 off the aim height, the pending Move from OutAttack is cancelled and a new Move
        // starts now.
        if (_isIdle)
        {
            if (Mathf.Abs(transform.position.x - PlayerControl.Instance.transform.position.x) > 1 
                || Mathf.Abs(PlayerControl.Instance.transform.position.y + 0.15f - transform.position.y) > 0.1f)
            {
                CancelInvoke("Move");
                _isIdle = false;
                Move();
            }
        }
        // Chase mode aims at the player's y plus 0.15 and stops within 1 unit horizontally. Local
        // Vector3.left is world left at rotation 0 and world right at rotation 180, so each side
        // turns to face the player before moving.
        if (_isMove && posMove == Vector2.zero)
        {  
            if (transform.position.x > PlayerControl.Instance.transform.position.x)
            {
                transform.eulerAngles = Vector3.zero;
                if (transform.position.x - PlayerControl.Instance.transform.position.x >= 1)
                {
                    // Approach speed is 0.8 units/s from the right and 1 from the left.
                    transform.Translate(Vector3.left * Time.smoothDeltaTime * 0.8f);
                }
                if (transform.position.y < PlayerControl.Instance.transform.position.y + 0.15f)
                {
                    if (PlayerControl.Instance.transform.position.y + 0.15f - transform.position.y > 0.1f)
                    {
                        transform.Translate(Vector3.up * Time.smoothDeltaTime * 0.8f);
                    }
                }
                if (transform.position.y > PlayerControl.Instance.transform.position.y + 0.15f)
                {
                    if (PlayerControl.Instance.transform.position.y + 0.15f - transform.position.y < -0.1f)
                    {
                        transform.Translate(Vector3.down * Time.smoothDeltaTime * 0.8f);
                    }
                }
                if (transform.position.x - PlayerControl.Instance.transform.position.x < 1)
                {
                    if (Mathf.Abs(PlayerControl.Instance.transform.position.y + 0.15f - transform.position.y) <= 0.1f)
                    {
                        _isMove = false;
                        Attack();
                    }
                }
                // z = y - 0.4 ties depth to height. In chase mode only this side sets it.
                transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y - 0.4f);
            }
            else
            {
                if (transform.position.x <= PlayerControl.Instance.transform.position.x)
                {
                    transform.eulerAngles = new Vector3(0, 180, 0);
                    if (transform.position.x - PlayerControl.Instance.transform.position.x <= -1)
                    {
                        transform.Translate(Vector3.left * Time.smoothDeltaTime * 1);
                    }
                    if (transform.position.y < PlayerControl.Instance.transform.position.y + 0.15f)
                    {
                        if (PlayerControl.Instance.transform.position.y + 0.15f - transform.position.y > 0.1f)
                        {
                            transform.Translate(Vector3.up * Time.smoothDeltaTime * 1);
                        }
                    }
                    if (transform.position.y > PlayerControl.Instance.transform.position.y + 0.15f)
                    {
                        if (PlayerControl.Instance.transform.position.y + 0.15f - transform.position.y < -0.1f)
                        {
                            transform.Translate(Vector3.down * Time.smoothDeltaTime * 1);
                        }
                    }
                    if (transform.position.x - PlayerControl.Instance.transform.position.x > -1)
                    {
                        if (Mathf.Abs(PlayerControl.Instance.transform.position.y + 0.15f - transform.position.y) <= 0.1f)
                        {
                            _isMove = false;
                            Attack();
                        }
                    }
                }
            }
        }
        else
        {
            // Point mode steers both axes toward posMove and attacks once both gaps are within
            // 0.1. Example: posMove (12.5, 0.3), boss at (12.45, 0.25); both gaps are 0.05, so it
            // attacks.
            if (_isMove && posMove != Vector2.zero)
            {
                if (transform.position.x > posMove.x)
                {
                    transform.eulerAngles = Vector3.zero;
                    if (transform.position.x - posMove.x >= 0.1f)
                    {
                        transform.Translate(Vector3.left * Time.smoothDeltaTime * 1);
                    }
                    if (transform.position.y < posMove.y)
                    {
                        if (posMove.y - transform.position.y > 0.1f)
                        {
                            transform.Translate(Vector3.up * Time.smoothDeltaTime * 1);
                        }
                    }
                    if (transform.position.y > posMove.y)
                    {
                        if (posMove.y - transform.position.y < -0.1f)
                        {
                            transform.Translate(Vector3.down * Time.smoothDeltaTime * 1);
                        }
                    }
                    if (transform.position.x - posMove.x < 0.1f)
                    {
                        if (Mathf.Abs(posMove.y - transform.position.y) <= 0.1f)
                        {
                            _isMove = false;
                            Attack();
                        }
                    }
                }
                else
                {
                    if (transform.position.x <= posMove.x)
                    {
                        transform.eulerAngles = new Vector2(0, 180);
                        if (transform.position.x - posMove.x <= -0.1f)
                        {
                            transform.Translate(Vector3.left * Time.smoothDeltaTime * 1);
                        }
                        if (transform.position.y < posMove.y)
                        {
                            if (posMove.y - transform.position.y > 0.1f)
                            {
                                transform.Translate(Vector3.up * Time.smoothDeltaTime * 1);
                            }
                        }
                        if (transform.position.y > posMove.y)
                        {
                            if (posMove.y - transform.position.y < -0.1f)
                            {
                                transform.Translate(Vector3.down * Time.smoothDeltaTime * 1);
                            }
                        }
                        if (transform.position.x - posMove.x > -0.1f)
                        {
                            if (Mathf.Abs(posMove.y - transform.position.y) <= 0.1f)
                            {
                                _isMove = false;
                                Attack();
                            }
                        }
                    }
                }
            }
            // Runs on every frame that chase mode is inactive, including idle and attack frames.
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y - 0.4f);
        }
    }
    void Move()
    {
        _ani.Play("move", 0, 0);
        // Int Range excludes rnd, giving 0 to rnd - 1. With rnd = 5, values 0-2 chase and 3-4 go
        // to a point.
        typeAttack = Random.Range(0, rnd);
        _isMove = true;
        if (typeAttack < 3)
        {
            posMove = Vector2.zero;
        }
        else
        {
            // The point lies 3 to 4 units right of the camera and up to 1 unit above or below it.
            posMove = new Vector2(Random.Range(3f, 4f), Random.Range(-1f, 1f));
            posMove += new Vector2(Camera.main.transform.position.x, Camera.main.transform.position.y);
        }
    }
    /// <summary>
    /// Casts a fixed 1.5-unit ray from Origin toward Target on layer 8 only and calls Hit on the
    /// PlayerControl of the collider it finds. The sound plays whether or not anything is hit.
    /// </summary>
    void CheckAttack()
    {
        RaycastHit2D Hits = Physics2D.Raycast(Origin.position, Target.position - Origin.position, 1.5f, 1 << 8);
        AudioControl.Instance.OppenSound("da");
        if (Hits.collider != null)
        {
            Hits.collider.gameObject.GetComponent<PlayerControl>().Hit();
        }
    }
    /// <summary>
    /// Spawns one tay at each PosTay point with no rotation; an empty array spawns none.
    /// </summary>
    void CreatTay()
    {
        for(int i = 0; i < PosTay.Length; i ++)
        {
            Instantiate(tay, PosTay[i].position, Quaternion.identity);
        }
    }
    /// <summary>
    /// Hits the player anywhere on the side the boss faces, with no range limit. A nonzero y
    /// rotation (180 from Update) means facing world right, so a player with greater x is hit;
    /// otherwise a player with smaller x is hit.
    /// </summary>
    void CheckBua()
    {
        if (transform.eulerAngles.y != 0)
        {
            if (transform.position.x < PlayerControl.Instance.transform.position.x)
            {
                PlayerControl.Instance.Hit();
            }
        }
        else
        {
            if (transform.position.x > PlayerControl.Instance.transform.position.x)
            {
                PlayerControl.Instance.Hit();
            }
        }
        AudioControl.Instance.OppenSound("bua");
    }
    public void hit()
    {
        if (_hp > 0)
        {
            _hp--;
            _mau.Change(_hp / hp);
            // Exact zero test. _hp starts at hp and drops by 1 per hit, so it lands on 0 when hp
            // is a whole number; for example, hp = 3 gives 2, 1, 0.
            if (_hp == 0)
            {
                _isdie = true;
                // The hit clip is played on death; there is no OutHit here, so _isdie stays set.
                _ani.Play("hit", 0, 0);
                Win();
            }
        }
    }
    /// <summary>
    /// Shows the result panel with init(0), then plays an ad only when Unity Ads reports one ready.
    /// </summary>
    void Win()
    {
        _over.gameObject.SetActive(true);
        _over.init(0);
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }
    /// <summary>
    /// Plays the clip for typeAttack; values above 4 match no case and play nothing. _isMove is
    /// cleared by the callers in Update, not here.
    /// </summary>
    void Attack()
    {
        switch (typeAttack)
        {
            case 0:
                _ani.Play("dam", 0, 0);
                break;
            case 1:
                _ani.Play("da", 0, 0);
                break;
            case 2:
                _ani.Play("bua", 0, 0);
                break;
            case 3:
                _ani.Play("tay", 0, 0);
                break;
            case 4:
                _ani.Play("mom", 0, 0);
                break;
        }
    }
    /// <summary>
    /// Idles and schedules Move by name after 1.2 s; Update cancels it if the player moves out of
    /// range first.
    /// </summary>
    void OutAttack()
    {
        _isIdle = true;
        _ani.Play("idle", 0, 0);
        Invoke("Move", 1.2f);
    }
}
