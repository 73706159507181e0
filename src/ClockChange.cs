using UnityEngine;

public class ClockChange : MonoBehaviour
{
    private ClockChange instance;
    private ClockSpawner spawner;
    private GameManagement gManager;
    public GameObject zerou;
    public AudioSource alarme;
    public AudioSource musicaZerar;
    public AudioSource musicaIngame;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        
        // These are read in Start rather than Awake, so the singletons set in other Awake calls
        // already exist.
        spawner = ClockSpawner.instance;
        gManager = GameManagement.instance;

    }


    /// <summary>
    ///Colisor dos Points, respawna um outro point 
    /// </summary>
    void OnTriggerEnter2D(Collider2D colisor)
    {
        if (colisor.gameObject.tag == "jogador")
        {
            //Ativando a Coroutine no Ponto que esta setado para spawn
            spawner.StartCoroutine("SpawnClock");

            // Each clock taken removes one whole unit from tempotempo. GameManagement also drains
            // it by deltaTime/60 each physics step.
            gManager.tempotempo--;

            //Desativando a colisão do Relogio que peguei
            gameObject.SetActive(false);

            // At zero or below, the zerou object shows, the alarm sounds and the in-game music is
            // swapped for the zero music.
            if(gManager.tempotempo <= 0)
            {
                zerou.SetActive(true);

                alarme.Play();
                musicaZerar.Play();
                musicaIngame.Stop();
            }         

            
        }
    }
    void Update()
    {
       
    }
}
