/*
 * Keeps one collectable clock active at a time. Spawn activates a random entry of clocks, never
 * the same index twice in a row. SpawnClock is started by name when a clock is picked up, and it
 * waits one second before calling Spawn again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClockSpawner : MonoBehaviour
{
    public static ClockSpawner instance;
    //Lista dos Pontos que podem ser coletados
    public List<GameObject> clocks;

    public bool canSpawn = true;

    private int rand;
    private int hold;

    /// <summary>
    /// Coroutine para evitar varios spawns de clock ao mesmo tempo
    /// </summary>
    private IEnumerator SpawnClock()
    {
        yield return new WaitForSeconds(1f);
        canSpawn = true;
        Spawn();
    }
    private void Awake()
    {
        instance = this;
    }
    
    
    void Start()
    {
        Spawn();
    }

    
    void Update()
    {
    }

    private void Spawn()
    {
        rand = Random.Range(0, clocks.Count);
        // hold starts at 0, so the first spawn never uses index 0.
        while (rand == hold)
        {
            rand = Random.Range(0, clocks.Count);
        }
        hold = rand;       
        if (canSpawn)
       {
            canSpawn = false;
            clocks[rand].SetActive(true);
        }
        canSpawn = false;
    }
}
