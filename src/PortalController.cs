/*
 * Teleports the player to a random entry of posicoes other than index id. It then blocks all
 * teleports for one second through canTp and WaitTp.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PortalController : MonoBehaviour
{
    private PlayerController jogador_control;
    //lista da posição dos portais de destino
    public List<GameObject> posicoes;

    private int rand;

    //Id do portal de origem
    public int id;
    

    private IEnumerator WaitTp()
    {
        yield return new WaitForSeconds(1f);
        jogador_control.canTp = true;
    }
    void Start()
    {
        jogador_control = PlayerController.instancia;
    }

    
    void Update()
    {

    }

   

    void OnTriggerEnter2D(Collider2D meuColisor)
    {
        // A destination is drawn for every collider that enters, though only the player is moved.
        rand = Random.Range(0, posicoes.Count);
         

        while (rand == id)
        {
            rand = Random.Range(0, posicoes.Count);
        }

        
        if (meuColisor.gameObject.tag == "jogador" && jogador_control.canTp == true)
        {
            meuColisor.gameObject.transform.position = posicoes[rand].transform.position;
            // Clearing canTp before the wait stops a trigger at the arrival point from sending the
            // player on at once.
            jogador_control.canTp = false;
            StartCoroutine("WaitTp");
        }
       
    }
   
}
