/*
 * Unfreezes rotation on the Rigidbody2D of each direct child. Every child needs one.
 */
using UnityEngine;

public class jointon : MonoBehaviour
{
    public void jointson()
    {
        int noofc=gameObject.transform.childCount;
        for(int i=0;i<noofc;i++)
        {
            gameObject.transform.GetChild(i).GetComponent<Rigidbody2D>().freezeRotation=false;
        }
    }
}
