using UnityEngine;

public class aimandshoot : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject mainn;
    public bool over;
    public void Start()
    {
        mainn = gameObject.transform.parent.gameObject;
        over = true;
    }

    //check the collison (kill the enemy with other bullets as well as with player owned bullets)
    public void OnCollisionEnter2D(Collision2D collision)
    {
        // Only parts of a different enemy kill this one, not parts under the same parent.
        if (collision.gameObject.tag == "emeny" && over&& gameObject.transform.parent != collision.gameObject.transform.parent)
        {
            kill();
        }
        // Blocks and the player kill only parts that are not under the player.
        if (collision.gameObject.tag == "block" && over && gameObject.transform.parent.tag!= "Player")
        {
            kill();
        }
        if (collision.gameObject.tag == "Player" && over && gameObject.transform.parent.tag != "Player")
        {
            kill();
        }
    }

    //do the necassry actions taken after the enemy is dead
    public void kill()
    {
        // Cleared here and on every sibling below, so one death is counted only once.
        over = false;
        gameObject.transform.parent.GetComponent<bloodon>().bloodsson();
        GameObject.Find("counter").GetComponent<decider>().deadcount();
        mainn = gameObject.transform.parent.gameObject;
        for (int i = 0; i < gameObject.transform.parent.childCount; i++)
        {
            // Every child of the parent must have aimandshoot, or this throws.
            gameObject.transform.parent.GetChild(i).GetComponent<aimandshoot>().over = false;
        }
        // Starts at 1, so child 0 keeps its rotation frozen.
        for (int i = 1; i < gameObject.transform.parent.childCount; i++)
        {
            mainn.transform.GetChild(i).GetComponent<Rigidbody2D>().freezeRotation = false;

        }
        Audiomanager.Instance.botdie();
    }



}
