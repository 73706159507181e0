/*
 * Holds the shared timers and their bars. FixedUpdate runs Tempo, which drains tempotempo, and
 * Vida, which raises tempovida, each by one unit per minute of game time. Both bars fill as value
 * over tempoMAX.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManagement : MonoBehaviour
{
    public static GameManagement instance;

    ClockChange clockchanger;

    public float tempotempo;
    public float tempoMAX;


    public float tempovida;

    [Header("Componentes GUI")] 
    public Image HealthBarGUI;
    public Image TimeBarGUI;

    public bool isPaused;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {     
    }
    void FixedUpdate()
    {
        Tempo();
        Vida();
    }
    private void Tempo()
    {
        //Reduzindo float do tempo em fração de segundo
        tempotempo -= Time.deltaTime / 60;

        // Example: tempotempo 3 with tempoMAX 6 fills the time bar to half.
        float temporelogio = tempotempo / tempoMAX;

        TimeBarGUI.fillAmount = temporelogio;

    }
    
    public void Pause()
    {
        Time.timeScale = 0;
        isPaused = true;
    }

    public void Unpause()
    {
        Time.timeScale = 1;
        isPaused = false;
        
    }

    private void Vida()
    {
        //Aumentando float da vida em fração de segundo
        tempovida += Time.deltaTime / 60;

        float hp = tempovida / tempoMAX;

        HealthBarGUI.fillAmount = hp;

        // The fill is set before this clamp. When tempotempo drops below zero and the clamp does
        // not apply, tempovida resets to 0.
        if(tempovida > tempoMAX)
        {
            tempovida = tempoMAX;
        }
        else if(tempotempo < 0)
        {
            tempovida = 0;
        }
    }




}
