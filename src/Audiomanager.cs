using UnityEngine;

/// <summary>
/// Sound effects, on "sounds": one AudioSource of that object per effect, so muting "sounds" mutes them all.
/// </summary>
public class Audiomanager : MonoBehaviour
{
    public static Audiomanager Instance;
    public AudioSource nextsound;
    public AudioSource diesound;
    public AudioSource lostsound;
    public AudioSource wonsound;

    void Awake()
    {
        Instance = this;
    }

    public void next()
    {
        nextsound.Play();
    }

    public void botdie()
    {
        diesound.Play();
    }

    public void gamelost()
    {
        lostsound.Play();
    }

    public void gamewon()
    {
        wonsound.Play();
    }
}
