/*
 * Drives a boss that alternates between closing in and attacking. Move picks a random attack
 * number and either chases the player or heads for a random point ahead of the camera. Update
 * steers toward that target each frame and calls Attack once lined up, and OutAttack then idles
 * before the next Move. hit lowers a separate health counter, updates the bar through _mau, and on
 * the last point stops Update and runs Win. Player positions all come from the
 * PlayerControl.Instance singleton, and Start registers this boss in Instance.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Boss2Control : MonoBehaviour
{
    public static Boss2Control Instance;
    public Animator _ani;
    /// <summary>
    /// Attack number chosen by Move. Below 4 it means chase the player, and Attack plays the clip
    /// "attack" followed by this number, for example "attack4".
    /// </summary>
    int typeAttack;
    public bool _isMove, _isIdle;
    /// <summary>
    /// Target point for the non-chase attacks. Vector2.zero doubles as the flag for chase mode, so
    /// Update picks its branch from this value.
    /// </summary>
    Vector2 posMove;
    public Transform Origin, Target;
    public float hp;
    /// <summary>
    /// Remaining health. hp is kept as the maximum, so the bar can show _hp / hp.
    /// </summary>
    float _hp;
    public MauUIControl _mau;
    public int rnd;
    /// <summary>
    /// Set on death; while true, Update returns before any steering.
    /// </summary>
    bool _isdie;
    public OverControl _over;
    // Use this for initialization
    void Start()
    {
        Instance = this;
        _ani.Play("run", 0, 0);
        Move();
        _hp = hp;
        _mau.gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        if (_isdie)
        {
            return;
        }
        // While idling after an attack, the boss leaves at once if the player is more than 1 unit
        // away horizontally or more than 0.1 off the aim height. It first cancels the 1.2 s
        // delayed Move set by OutAttack, so that Move does not fire a second time later.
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
        // Chase mode aims at the player's y plus 0.15 and stops horizontally within 1 unit; it
        // attacks only when both hold. With rotation y = 180, local +x (-Vector3.left) points to
        // world left, so the same Translate moves it toward the player from either side.
        if (_isMove && posMove == Vector2.zero)
        {
            if (transform.position.x > PlayerControl.Instance.transform.position.x)
            {
                transform.eulerAngles = new Vector2(0, 180);
                if (transform.position.x - PlayerControl.Instance.transform.position.x >= 1)
                {
                    // Horizontal speed is 2 units/s. Vertical speed is 0.8 on this side and 1 on
                    // the other.
                    transform.Translate(-Vector3.left * Time.smoothDeltaTime * 2);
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
                // Example: boss at x = 5.5, player at x = 5, y gap 0.05. Since 0.5 < 1 and 0.05 <=
                // 0.1, the boss stops and attacks.
                if (transform.position.x - PlayerControl.Instance.transform.position.x < 1)
                {
                    if (Mathf.Abs(PlayerControl.Instance.transform.position.y + 0.15f - transform.position.y) <= 0.1f)
                    {
                        _isMove = false;
                        Attack();
                    }
                }
                // z follows y (z = y - 0.4), so depth tracks vertical position. In chase mode only
                // this side sets it.
                transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y - 0.4f);
            }
            else
            {
                if (transform.position.x <= PlayerControl.Instance.transform.position.x)
                {
                    transform.eulerAngles = Vector2.zero;
                    if (transform.position.x - PlayerControl.Instance.transform.position.x <= -1)
                    {
                        transform.Translate(-Vector3.left * Time.smoothDeltaTime * 2);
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
            // Point mode moves horizontally toward posMove.x until within 0.1. Vertically it aims
            // at the player's own y (no 0.15 offset), and it attacks once both gaps are within
            // 0.1.
            if (_isMove && posMove != Vector2.zero)
            {
                if (transform.position.x > posMove.x)
                {
                    transform.eulerAngles = new Vector2(0, 180);
                    if (transform.position.x - posMove.x >= 0.1f)
                    {
                        transform.Translate(-Vector3.left * Time.smoothDeltaTime * 2);
                    }
                    if (transform.position.y < PlayerControl.Instance.transform.position.y)
                    {
                        if (PlayerControl.Instance.transform.position.y - transform.position.y > 0.1f)
                        {
                            transform.Translate(Vector3.up * Time.smoothDeltaTime * 1);
                        }
                    }
                    if (transform.position.y > PlayerControl.Instance.transform.position.y)
                    {
                        if (PlayerControl.Instance.transform.position.y - transform.position.y < -0.1f)
                        {
                            transform.Translate(Vector3.down * Time.smoothDeltaTime * 1);
                        }
                    }
                    if (transform.position.x - posMove.x < 0.1f)
                    {
                        if (Mathf.Abs(PlayerControl.Instance.transform.position.y - transform.position.y) <= 0.1f)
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
                        transform.eulerAngles = Vector2.zero;
                        if (transform.position.x - posMove.x <= -0.1f)
                        {
                            transform.Translate(-Vector3.left * Time.smoothDeltaTime * 2);
                        }
                        if (transform.position.y < PlayerControl.Instance.transform.position.y)
                        {
                            if (PlayerControl.Instance.transform.position.y - transform.position.y > 0.1f)
                            {
                                transform.Translate(Vector3.up * Time.smoothDeltaTime * 1);
                            }
                        }
                        if (transform.position.y > PlayerControl.Instance.transform.position.y)
                        {
                            if (PlayerControl.Instance.transform.position.y - transform.position.y < -0.1f)
                            {
                                transform.Translate(Vector3.down * Time.smoothDeltaTime * 1);
                            }
                        }
                        if (transform.position.x - posMove.x > -0.1f)
                        {
                            if (Mathf.Abs(PlayerControl.Instance.transform.position.y - transform.position.y) <= 0.1f)
                            {
                                _isMove = false;
                                Attack();
                            }
                        }
                    }
                }
            }
            // Runs on every frame that chase mode is not active, including idle and attack frames.
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y - 0.4f);
        }
    }
    /// <summary>
    /// Clears _isMove again and plays the clip for the attack number picked by the last Move.
    /// </summary>
    void Attack()
    {
        _isMove = false;
        _ani.Play("attack" + typeAttack, 0, 0);
        AudioControl.Instance.OppenSound("hulkatt");
    }
    void Move()
    {
        _ani.Play("run", 0, 0);
        // Random.Range with ints excludes the upper bound, so the result is 1 to rnd - 1. For rnd
        // = 6, values 1-3 chase and 4-5 pick a point.
        typeAttack = Random.Range(1, rnd);
        _isMove = true;
        if (typeAttack < 4)
        {
            posMove = Vector2.zero;
        }
        else
        {
            // The point is 3 to 4 units right of the camera at the camera's height. It is in world
            // space because the camera position is added on the next line.
            posMove = new Vector2(Random.Range(3f, 4f), 0);
            posMove += new Vector2(Camera.main.transform.position.x, Camera.main.transform.position.y);
        }
    }
    /// <summary>
    /// Plays the swing sound, then casts a ray from Origin toward Target over exactly their
    /// distance, against layer 8 only (mask 1 &lt;&lt; 8). Any hit damages the player through the
    /// singleton, not through the collider the ray found.
    /// </summary>
    void checkAttack()
    {
        AudioControl.Instance.OppenSound("at1");
        RaycastHit2D Hits = Physics2D.Raycast(Origin.position, Target.position - Origin.position, Vector3.Distance(Target.position, Origin.position), 1 << 8);
        if (Hits.collider != null)
        {
            PlayerControl.Instance.Hit();
        }
    }
    /// <summary>
    /// The hit that brings health to zero plays the death clip and shows the result screen; later
    /// hits do nothing.
    /// </summary>
    public void hit()
    {
        if (_hp > 0)
        {
            _hp--;
            // Bar fraction example: hp = 10; the first hit leaves _hp = 9, so the bar shows 0.9.
            _mau.Change(_hp / hp);
            if (_hp <= 0)
            {
                _isdie = true;
                _ani.Play("die", 0, 0);
                AudioControl.Instance.OppenSound("hulkfin");
                Win();
            }
        }
    }
    /// <summary>
    /// Shows the result panel with init(0), then plays an ad only if Unity Ads reports one ready.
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
    /// Clears _isdie and starts a new approach through Move.
    /// </summary>
    void OutHit()
    {
        _isdie = false;
        Move();
    }
    /// <summary>
    /// Ends an attack: plays idle and schedules Move by name after 1.2 s. Update can cancel that
    /// early if the player drifts away.
    /// </summary>
    void OutAttack()
    {
        _isIdle = true;
        _ani.Play("idle", 0, 0);
        Invoke("Move", 1.2f);
    }
}
