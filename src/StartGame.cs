using UnityEngine;
using UnityEngine.SceneManagement;

public class StartGame : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Loads the saved "Level" as a build index, or scene 1 when none is saved.
        SceneManager.LoadScene(PlayerPrefs.GetInt("Level", PlayerPrefs.GetInt("Level", 1)));
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
