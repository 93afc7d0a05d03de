/*
 * Handles mouse clicks only when running in the Windows editor. A click on a 2D collider tagged
 * "brightlight" fires that object's push trigger, and a click on empty space toggles the plane
 * object on or off.
 */
using UnityEngine;

public class Evletro_GameMaster : MonoBehaviour
{
    public GameObject gb;
    public GameObject plane;

    private void Update()
    {
        if(Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Vector3 tapPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                // The 2D overlap test uses only x and y, so the depth of the converted point does
                // not matter.
                Collider2D col2d = Physics2D.OverlapPoint(tapPoint);

                if (col2d)//2D Collider に Touch してたら
                {
                    if (col2d.gameObject.tag == "brightlight")
                    {
                        col2d.gameObject.GetComponent<Animator>().SetTrigger("push");
                    }

                }
                else
                {
                    if (plane.active)
                    {
                        plane.SetActive(false);
                    }
                    else
                    {
                        plane.SetActive(true);
                    }
                }
            }

        }
    }
}
