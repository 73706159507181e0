using UnityEngine;
 
public class CameraController : MonoBehaviour
{    

    //Bloco de config
    public Transform PlayerPosition;
    public Vector3 Offset;
    public float Smoothspeed = 0.125f;

    private Vector3 velocity = Vector3.zero;
    
  
    void Start()
    {
     
    }

    void Update()
    {

    }

    /// <summary>
    /// Runs after every Update, so the camera uses the player's position for this frame. The camera
    /// moves to the player position plus Offset, smoothed by Smoothspeed.
    /// </summary>
    void LateUpdate()
    {
        //Variar a posição  do meu alvo igual a posição do target + minha pos do target
        Vector3 target = PlayerPosition.position + Offset;

        Vector3 position = Vector3.SmoothDamp(transform.position, target, ref velocity, Smoothspeed * Time.deltaTime);

        transform.position = position;

    }

}
