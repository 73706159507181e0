/*
 * Moves an enemy back and forth along X and costs the player life on contact. While GameManagement
 * is not paused, Update shifts posX by speed each frame, and triggers tagged barra1 and barra2
 * flip the direction. A hit on the player goes through PlayerController and
 * GameManagement.tempovida.
 */
using UnityEngine;

public class EnemieMove : MonoBehaviour
{
    public float speed;

    private float posX;
    private float posinicial;
    private PlayerController playercontroller;
    private bool cheguei;
    private GameManagement gManager;
   
    public GameObject gameover;
    public AudioSource musicaGameOver;
    public AudioSource musicaIngame;


    void Start()
    {
        posX = transform.position.x;
        gManager = GameManagement.instance;
        playercontroller = GameObject.FindGameObjectWithTag("jogador").GetComponent<PlayerController>();
    }

    void Update()
    {
        // The step is per frame and not scaled by deltaTime, so a zero timeScale alone would not
        // stop it; this branch also skips the move.
        if (gManager.isPaused)
        {
            Time.timeScale = 0f;
        }
        else
        {

            if (cheguei == false)
            {
                // speed is in units per frame: 0.05 at 60 frames per second moves 3 units per
                // second to the left.
                posX -= speed;
                transform.position = new Vector3(posX, transform.position.y, transform.position.z);
            }
            else
            {
                posX += speed;
                transform.position = new Vector3(posX, transform.position.y, transform.position.z);
            }
        }

       
    }


    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "barra1")
        {
                cheguei = true;
        }

        if (collision.gameObject.tag == "barra2")
        {
               
                cheguei = false;
        }


        if (collision.gameObject.tag == "jogador")
        {
            if(playercontroller.m_Imt == false)
            {
                playercontroller.recivedamage();

                gManager.tempovida++;

                // This is set after recivedamage, whose coroutines clear m_Imt again two seconds
                // later. Until then no enemy contact counts as a hit.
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
