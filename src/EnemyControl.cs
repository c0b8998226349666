/*
 * Runs one regular enemy as a small state machine in stt: run toward the player, attack within 1.5
 * units horizontally, idle and retry, flinch on hit, and die. Start picks an animation variant and
 * health from the loaded level index. Death removes it from GameManager.ListEnemy and asks
 * GameManager to check the wave, which is how waves advance.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyControl : MonoBehaviour
{
    public Animator _ani;
    public Transform HitCheck;
    public int hp;
    public GameObject item, _eefhit;
    public enum status
    {
        idle,
        run,
        hit,
        attack,
        die,
    }
    public status stt;
    void Start()
    {
        Move();
        // Int Range excludes the upper bound, so this is level - 2 or level - 1, then clamped to
        // 0-3. Example: level 3 gives 1 or 2, so hp is 4 or 5.
        int rnd = Random.Range(Application.loadedLevel - 2, Application.loadedLevel);
        if (rnd > 3)
        {
            rnd = 3;
        }
        if (rnd < 0)
        {
            rnd = 0;
        }
        _ani.SetFloat("enemy", rnd);
        hp = 3 + rnd;
    }
    void Update()
    {
        if (stt == status.die)
        {
            return;
        }
        if (stt == status.run)
        {
            // Move has already turned it toward the player, so local right walks it toward them at
            // 2 units/s. z is kept equal to y.
            transform.Translate(Vector3.right * Time.smoothDeltaTime * 2);
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.y);
            if (Mathf.Abs(transform.position.x - PlayerControl.Instance.transform.position.x) < 1.5f)
            {
                Attack();
            }
        }
        else
        {
            if (stt == status.idle)
            {
                if (Mathf.Abs(transform.position.x - PlayerControl.Instance.transform.position.x) >= 1.5f)
                {
                    Move();
                }
            }
        }
    }
    void Move()
    {
        if (stt == status.die)
        {
            return;
        }
        // Drops an Attack queued by Idle so the enemy does not attack while walking.
        CancelInvoke("Attack");
        if (transform.position.x < PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = Vector3.zero;
        }
        else
        {
            transform.eulerAngles = new Vector3(0, 180, 0);
        }
        stt = status.run;
        _ani.Play("run", 0, 0);
    }
    void Attack()
    {
        if (stt == status.die)
        {
            return;
        }
        if (transform.position.x < PlayerControl.Instance.transform.position.x)
        {
            transform.eulerAngles = Vector3.zero;
        }
        else
        {
            transform.eulerAngles = new Vector3(0, 180, 0);
        }
        stt = status.attack;
        AudioControl.Instance.OppenSound("zom1");
        _ani.Play("attack", 0, 0);
    }
    void OutAttack()
    {
        if (stt == status.die)
        {
            return;
        }
        if (Mathf.Abs(transform.position.x - PlayerControl.Instance.transform.position.x) < 1.5f)
        {
            Idle();
        }
        else
        {
            Move();
        }
    }
    /// <summary>
    /// Waits 1 s before attacking again; Move and hit both cancel this pending Attack.
    /// </summary>
    void Idle()
    {
        if (stt == status.die)
        {
            return;
        }
        stt = status.idle;
        _ani.Play("idle", 0, 0);
        Invoke("Attack", 1);
    }
    public void hit(Vector2 pos)
    {
        // hp drops even after death, but the stt check below lets the die branch run only once.
        hp--;
        CancelInvoke("Attack");
        if (hp > 0)
        {
            _ani.Play("hit", 0, 0);
            stt = status.hit;
            // Vector2.zero means no effect position, so no hit effect is spawned.
            if (pos != Vector2.zero)
            {
                Instantiate(_eefhit, pos, Quaternion.identity);
            }
            AudioControl.Instance.OppenSound("zom3");
        }
        else
        {
            if (stt != status.die)
            {
                _ani.Play("die", 0, 0);
                stt = status.die;
                // Removed before CheckMission so the empty-list test counts this as the last enemy
                // when it is.
                GameManager.Instance.ListEnemy.Remove(this.gameObject);
                GameManager.Instance.CheckMission();
                // Range(0, 4) gives 0-3, so an item drops one time in four.
                int rnd = Random.Range(0, 4);
                if (rnd == 0)
                {
                    Instantiate(item, transform.position, Quaternion.identity);
                }
                AudioControl.Instance.OppenSound("zom2");
            }
        }
    }

    void OutHit()
    {
        if (stt == status.die)
        {
            return;
        }
        if (Mathf.Abs(transform.position.x - PlayerControl.Instance.transform.position.x) < 1.5f)
        {
            Attack();
        }
        else
        {
            Move();
        }
    }
    void CheckAttack()
    {
        // Every layer-8 collider along the ray, out to 1.35 times HitCheck's local x, is hit, each
        // with its own sound.
        RaycastHit2D[] Hits = Physics2D.RaycastAll(transform.position, HitCheck.position - transform.position, HitCheck.localPosition.x * 1.35f, 1 << 8);
        if (Hits.Length > 0)
        {
            for (int i = 0; i < Hits.Length; i++)
            {
                Hits[i].collider.gameObject.GetComponent<PlayerControl>().Hit();
                AudioControl.Instance.OppenSound("playerhit");
            }
        }
    }
    void Destroydelay()
    {
        Destroy(this.gameObject, 1);
    }
}
