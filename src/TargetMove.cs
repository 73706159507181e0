/*
 * Enemy that chases the player inside Radius and otherwise drifts back to Inicio, at smoothTime
 * units per second via MoveTowards. Contact with a player whose m_Imt is false applies the same
 * damage and game-over rule as the patrolling enemies. OnDrawGizmos shows the chase radius in the
 * editor.
 */
using UnityEngine;

public class TargetMove : MonoBehaviour
{
    public Transform Inimigo;
    public Transform Player;
    public GameObject Inicio;

    private PlayerController playercontroller;
    public float Radius;

    private GameManagement gManager;

    public AudioSource musicaGameOver;
    public AudioSource musicaIngame;

    public GameObject gameover;

    public float smoothTime;

    private bool colidi;
    
    void Start()
    {
        //Meu inimigo recebe o nome do transform do objeto         
        Inimigo = GetComponent<Transform>();
        Player = GameObject.FindGameObjectWithTag("jogador").GetComponent<Transform>();
        playercontroller = GameObject.FindGameObjectWithTag("jogador").GetComponent<PlayerController>();
        gManager = GameManagement.instance;
    }

    void Update()
    {    
              
        // Distance is measured in 3D, so any z gap between player and enemy counts toward Radius.
        float distance = Vector3.Distance(playercontroller.transform.position, transform.position);

        if (distance <= Radius)
        {
            FollowTarget();

        }
        else
        {
            // MoveTowards on Vector2 drops z, so this assignment sets z to 0. At smoothTime 2 the
            // enemy closes 2 units per second without overshooting.
            transform.position = Vector2.MoveTowards(Inimigo.transform.position, Inicio.transform.position,  smoothTime * Time.deltaTime);
        }
                    
    }
    void FollowTarget()
    {
        transform.position = Vector2.MoveTowards(Inimigo.transform.position, Player.position,  smoothTime * Time.deltaTime);
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, Radius);
    }


    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "jogador")
        {
            if (playercontroller.m_Imt == false)
            {
                playercontroller.recivedamage();

                gManager.tempovida++;

                playercontroller.m_Imt = true;

                if (gManager.tempovida > 5.6f)
                {
                    gameover.SetActive(true);
                    musicaIngame.Stop();
                    musicaGameOver.Play();
                }

            }


        }
    }

}
