/*
 * Adds this object to the decider's enemy count on "counter" and hides its blood objects at Start,
 * and bloodsson later shows them.
 */
using System.Collections.Generic;
using UnityEngine;

public class bloodon : MonoBehaviour
{
    // Start is called before the first frame update

    private int noofblood;
    public List<GameObject> blood;
    void Start()
    {
        GameObject.Find("counter").GetComponent<decider>().noofenemy++;
         // The count is cached once, so bloodsson ignores objects added to the list later.
         noofblood = blood.Count;
        for(int i = 0; i < noofblood; i++)
        {
            blood[i].SetActive(false);
        }
    }

    //set blood active
    public void bloodsson()
    {
        for (int i = 0; i < noofblood; i++)
        {
            blood[i].SetActive(true);
            
        }
    }
}
