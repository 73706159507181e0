/*
 * Patrols an enemy along Y. Each unpaused frame posY changes by speed, downward until a barra1
 * trigger and upward until a barra2 trigger. Touching the player while m_Imt is false plays
 * damage, adds one to GameManagement.tempovida and shows gameover once it passes 5.6.
 */
using UnityEngine;

public class EnemieMove2 : MonoBehaviour
{
    public float speed;

    private float posY;
    private float posinicial;
    private PlayerController playercontroller;
    private bool cheguei;
    private GameManagement gManager;

    public GameObject gameover;
    public AudioSource musicaGameOver;
    public AudioSource musicaIngame;


    // Start is called before the first frame update
    void Start()
    {
        // posY carries the position between frames, so x and z are read fresh while y follows only
        // this counter.
        posY = transform.position.y;
        gManager = GameManagement.instance;
        playercontroller = GameObject.FindGameObjectWithTag("jogador").GetComponent<PlayerController>();        
    }

    // Update is called once per frame
    void Update()
    {
        
        // Pausing freezes the patrol here, since the step is per frame rather than per second.
        if (gManager.isPaused)
        {
            Time.timeScale = 0f;
        }
        else
        {            
            if (cheguei == false)
            {
                posY -= speed;
                transform.position = new Vector3(transform.position.x, posY, transform.position.z);
            }
            else
            {
                posY += speed;
                transform.position = new Vector3(transform.position.x, posY, transform.position.z);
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

                playercontroller.m_Imt = true;

                // Example: tempovida at 5.0 plus one hit becomes 6.0, which is above 5.6, so the
                // game ends.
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
