/*
 * Hides each listed blood object at Start and shows them all in bloodsson. The count is cached at
 * Start, so entries added later are not toggled.
 */
using System.Collections.Generic;
using UnityEngine;

public class hostageblood : MonoBehaviour
{
    private int noofblood;
    public List<GameObject> blood;
    // Start is called before the first frame update
    void Start()
    {
        noofblood=blood.Count;
        for(int i=0;i<noofblood;i++)
        {
            blood[i].SetActive(false);
        }
    }

    public void bloodsson()
    {
         for(int i=0;i<noofblood;i++)
        {
            blood[i].SetActive(true);
        }
    }
}
