/*
 * Switches between the menu scene at build index 0 and the game scene at build index 1, starting
 * and stopping the menu and game music to match.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class SceneController : MonoBehaviour
{
    //Musicas
    public AudioSource musicaIngame;
    public AudioSource musicaMenu;
    public AudioSource grito;

    public SceneController instance;
    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        musicaMenu.Play();
      
    }

    
    void Update()
    {
        
    }
    public void ComecaJogo()
    {
        SceneManager.LoadScene(1);
        musicaMenu.Stop();
    }

    public void ComecaMenu()
    {
        SceneManager.LoadScene(0);
        musicaIngame.Stop();
        musicaMenu.Play();
    }

    public void exitGame()
    {
        // Application.Quit has no effect inside the editor.
        Application.Quit();
    }
}
