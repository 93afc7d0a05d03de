/*
 * Cycles through nine tap responses on successive OnUserAction calls. Steps 0 and 2 to 8 play the
 * matching child particle system. Step 1 restarts the ring animation on the child Plane's
 * CircleController. The counter wraps back to 0 after reaching lim.
 */
using UnityEngine;

public class ButtonBehaviour : MonoBehaviour
{
    private CircleController cc;

    private int num = 0;
    private int lim = 9;

    // Start is called before the first frame update
    void Start()
    {
        // Start must run before the second tap, or cc is still null at step 1.
        cc = gameObject.transform.Find("Plane").GetComponent<CircleController>();
    }

    public void OnUserAction()
    {
        Debug.Log("tap");
        switch (num)
        {
            case 1:
                // Runs the ring over 0.3 seconds with outer exponent 0.6 and inner exponent 3, so
                // the inner edge trails well behind the outer edge.
                cc.SetPlay(0.3f,0.6f,3);
                break;
            case 0:
                gameObject.transform.Find("FlatParticle1").GetComponent<ParticleSystem>().Play(true);
                break;
            case 2:
                gameObject.transform.Find("FlatParticle2").GetComponent<ParticleSystem>().Play(true);
                break;
            case 3:
                gameObject.transform.Find("FlatParticle3").GetComponent<ParticleSystem>().Play(true);
                break;
            case 4:
                gameObject.transform.Find("FlatParticle4").GetComponent<ParticleSystem>().Play(true);
                break;
            case 5:
                gameObject.transform.Find("FlatParticle5").GetComponent<ParticleSystem>().Play(true);
                break;
            case 6:
                gameObject.transform.Find("FlatParticle6").GetComponent<ParticleSystem>().Play(true);
                break;
            case 7:
                gameObject.transform.Find("FlatParticle7").GetComponent<ParticleSystem>().Play(true);
                break;
            case 8:
                gameObject.transform.Find("FlatParticle8").GetComponent<ParticleSystem>().Play(true);
                break;
        }
        // For example, num 8 becomes 9, equals lim, and resets to 0, so the next tap plays
        // FlatParticle1 again.
        num++;
        if (num == lim)
        {
            num = 0;
        }
    }
}
