using UnityEngine;
using UnityEngine.SceneManagement;

public class StartGame : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Loads the saved "level" as a build index, or scene 1 when none is saved.
        SceneManager.LoadScene(PlayerPrefs.GetInt("level", 1));
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
