/*
 * Animates a ring on this object's material by growing _OuterRadius and _InnerRadius toward size
 * over limitSec seconds, with separate power curves so the inner edge lags the outer. Once the
 * time has passed, both radii are set to 0 a single time, and SetPlay restarts the run.
 */
using UnityEngine;

public class CircleController : MonoBehaviour
{
    private Material mat;

    private float seconds = 0;
    private float limitSec;

    private float size = 0.4f;

    private bool canEnd = true;


    public float paramO = 0.6f;
    public float paramI = 1.6f;

    // Start is called before the first frame update
    void Start()
    {
        mat = GetComponent<Renderer>().material;
    }

    // Update is called once per frame
    void Update()
    {
        if(limitSec < seconds)
        {
            if (canEnd)
            {
                canEnd = false;
                mat.SetFloat("_InnerRadius", 0);
                mat.SetFloat("_OuterRadius", 0);
            }
            return;
        }
        seconds += Time.deltaTime;
        // For example, halfway through with exponents 0.6 and 1.6, the outer radius is about 0.66
        // × 0.4 = 0.26 and the inner radius about 0.33 × 0.4 = 0.13.
        mat.SetFloat("_OuterRadius", Mathf.Pow(seconds / limitSec, paramO) * size);
        mat.SetFloat("_InnerRadius", Mathf.Pow(seconds / limitSec, paramI) * size);
    }

    public void SetPlay(float sec, float o, float i)
    {
        Debug.Log("aa");
        limitSec = sec;
        paramO = o;
        paramI = i;
        seconds = 0;
        canEnd = true;
    }

    public void SetPlay(float sec)
    {
        Debug.Log("aa");
        limitSec = sec;
        seconds = 0;
        canEnd = true;
    }
}
