/*
 * When any part is hit by a Player-tagged object, marks its whole parent group as killed, shows
 * the parent's blood objects, reports to the counter's decider, and unfreezes rotations.
 */
using UnityEngine;

public class hostage : MonoBehaviour
{
    public GameObject mainn;
    public bool over;
    // Start is called before the first frame update
    public void Start()
    {
        over=true;
        mainn=gameObject.transform.parent.gameObject;
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag=="Player" && over==true)
        {
            Kill();
        }
    }

    public void Kill()
    {
        // Clearing over on every sibling makes later hits on the group ignored, so hostagedied
        // runs once per group. Every child needs a hostage component.
        over=false;
        gameObject.transform.parent.GetComponent<hostageblood>().bloodsson();
        GameObject.Find("counter").GetComponent<decider>().hostagedied();
        for(int i=0;i<gameObject.transform.parent.childCount;i++)
        {
            gameObject.transform.parent.GetChild(i).GetComponent<hostage>().over=false;
        }
        // Starts at 1, so child 0 keeps its rotation frozen.
        for(int i=1;i<gameObject.transform.parent.childCount;i++)
        {
            mainn.transform.GetChild(i).GetComponent<Rigidbody2D>().freezeRotation=false;
        }
    }
}
