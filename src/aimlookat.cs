using UnityEngine;
using UnityEngine.EventSystems;
public class aimlookat : MonoBehaviour
{

    public float power;
    public Rigidbody2D player;
    public GameObject aim;
    public GameObject playgame;
    public bool gameon;

    private void Start()
    {
        gameon = true;
        aim.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Aiming is skipped while the first touch, or the mouse (-1) when no finger is down, is over UI.
        if (!EventSystem.current.IsPointerOverGameObject(Input.touchCount > 0 ? Input.GetTouch(0).fingerId : -1))
        {
            if (gameon)
            {
                // Vector from this object's screen position to the pointer, in pixels.
                Vector3 difference = Input.mousePosition - Camera.main.WorldToScreenPoint(transform.position);
                float Rotz = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
                // rotate towards the pointer
                transform.rotation = Quaternion.AngleAxis(Rotz, Vector3.forward);
                if (Input.GetMouseButtonDown(0))
                {
                    aim.SetActive(true);
                }
                if (Input.GetMouseButtonUp(0) && gameon)
                {
                    // Launch force is the drag vector times power, so a longer drag gives a
                    // stronger shot.
                    player.AddForce(difference * power);
                    playgame.GetComponent<jointon>().jointson();
                    aim.SetActive(false);
                }
            }
        }
    }
}
