/*
 * Scales spotlight particles to the GameMaster combo count on each PlayEffect call. At limit
 * combos or more, it spreads particle counts across ps, spawns colored mirror balls under the
 * canvas once the count is high, and plays the special systems from 60 combos. Below limit it
 * stops all particles and destroys the spawned balls.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpotLightEffect : MonoBehaviour
{
    public ParticleSystem[] ps;
    public ParticleSystem[] spPs;
    private GameMaster gm;
    public GameObject mirrorBallObj;
    public Transform canvas;

    private int limit = 3;
    private int maxParticles = 5;
    private float value = 0.2f;

    private List<GameObject> mirrorBalls = new List<GameObject>();
    private Color[] ballColors = 
    {
        Color.red, Color.green, Color.blue, Color.yellow, Color.cyan, Color.magenta 
    };

    void Awake()
    {
        gm = FindObjectOfType<GameMaster>();
    }

    public void PlayEffect()
    {
        if (gm.GetComboCount() >= limit)
        {
            // For example, a combo of 20 gives ComboRate 6, and (6-1)%5 is 0, so ps[0] gets 2*1+1
            // = 3 max particles and the others get 2.
            int ComboRate = gm.GetComboCount() / limit;
        
            for (int i = 0; i < ps.Length; i++)
            {
                ParticleSystem.MainModule m;
                if ((ComboRate - 1) % 5 >= i)
                {
                    m = ps[i].main;
                    m.maxParticles = ((ComboRate - 1) / 5) * 2 + 1;
                }
                else
                {
                    m = ps[i].main;
                    m.maxParticles = ((ComboRate - 1) / 5) * 2;
                }
                ps[i].Play();
            }

            // The base count reaches 6 or more once ComboRate is 16, which is 48 combos. From then
            // on one ball is added per call until the list holds more than 50.
            if (((ComboRate - 1) / 5) * 2 + 1 >= 6 && mirrorBalls.Count <= 50)
            {
                GameObject g = Instantiate(mirrorBallObj);
                g.transform.SetParent(canvas, false);
                g.GetComponentInChildren<Image>().color = ballColors[Random.Range(0, ballColors.Length)];
                mirrorBalls.Add(g);
            }

            if(gm.GetComboCount() >= 60)
            {
                foreach (ParticleSystem p in spPs)
                {
                    p.Play(true);
                }
            }
        }
        else
        {
            foreach (ParticleSystem p in ps)
            {
                p.Stop();
            }
            foreach (GameObject b in mirrorBalls)
            {
                Destroy(b);
            }
            mirrorBalls.Clear();
            foreach (ParticleSystem p in spPs)
            {
                p.Stop();
            }
        }
    }
}
