/*
 * Drives the player: Update turns the input axes into Rigidbody velocity and animator flags, and
 * recivedamage runs the damage state. Dano holds levarDano for one second, which the animator
 * shows as isDamage, and imortal clears m_Imt after two seconds. The enemies set m_Imt and read
 * it, and the portals own canTp.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public static PlayerController instancia;

    private GameManagement gmanager;

    public float HAxis;
    public float VAxis;
    private Rigidbody2D myBody;
    private Animator myAnimator;
    public float Speed;
    public bool levarDano;
    public bool m_Imt;
    public bool canTp = true;
    private void Awake()
    {
        instancia = this;
        gmanager = GameManagement.instance;
    }

    void Start()
    {
        myBody = GetComponent<Rigidbody2D>();
        myAnimator = GetComponent<Animator>();
    }

    void Update()
    {
        Move();
        AnimationChanger();
    }

    void Move()
    {
        HAxis = Input.GetAxis("Horizontal");
        VAxis = Input.GetAxis("Vertical");
        // Both axes share Speed, so a diagonal input of 1 and 1 moves about 1.41 times faster than
        // a straight one.
        myBody.velocity = new Vector2(HAxis * Speed, VAxis * Speed);

        //Giro de Personagem
        if (HAxis < 0.0f)
        {
            // No branch runs when HAxis is 0, so the sprite keeps its last facing.
            transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
        }
        if (HAxis > 0.0f)
        {
            transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }
    }

    void AnimationChanger()
    {
        //Andando
        if (myBody.velocity.x != 0 || myBody.velocity.y != 0)
        {
            myAnimator.SetBool("isWalking", true);
            myAnimator.SetBool("isIdle", false);
        }
        else
        {
            myAnimator.SetBool("isIdle", true);
            myAnimator.SetBool("isWalking", false);
        }

        //Dano
        myAnimator.SetBool("isDamage", levarDano);
    }

    public void recivedamage()
    {
        // A hit during the one-second damage window starts no second timer.
        if (levarDano == false)
        {
            levarDano = true;
            StartCoroutine("Dano");
        }
    }
    IEnumerator Dano()
    {
        levarDano = true;
        StartCoroutine("imortal");
        yield return new WaitForSeconds(1f);
        levarDano = false;
    }
    IEnumerator imortal()
    {
        yield return new WaitForSeconds(2f);
        m_Imt = false;
    }
}
