using UnityEngine;

public class craft : MonoBehaviour
{
    public GameObject poop;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        // Only the player's touch spawns the pickup and destroys this object.
        if(collision.gameObject.tag == "Player")
        {
            Instantiate(poop, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }
}
