/*
 * Drives one rhythm button. Bright lights it and starts a timer, and Update times it out after
 * darkTime unless it is pushed. Push or Judge grades the elapsed time as cool, great or a plain
 * hit, reports to the shared GameMaster and shows a sprite, particles and sound. In MISSION mode
 * the timer and grading are skipped and only the normal sound plays.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonController : MonoBehaviour
{
    public ParticleSystem[] ps;
    public ParticleSystem[] spPs;
    private int num = 0;
    public ParticleSystem basePs;
    public ParticleSystem basePsSub;
    /// <summary>
    /// Upper clamp for the sub-system's start size and emission rate.
    /// </summary>
    private int baseLimitNum = 16;

    private GameMaster gm;

    /// <summary>
    /// Grade thresholds in seconds, counted from the last Bright call.
    /// </summary>
    private float coolTime = 0.5f;
    private float greatTime = 0.8f;
    private float darkTime = 1.3f;
    private float judgeTimer = 0;
    private bool isBright;

    public SpriteRenderer judgeSr;
    public Sprite[] judgeSprites;
    public ParticleSystem judgeParticle;
    private Animator anim;

    private AudioSource audioS;
    public AudioClip coolClip;
    public AudioClip greatClip;
    public AudioClip normalClip;

    void Awake()
    {
        gm = FindObjectOfType<GameMaster>();
        anim = GetComponent<Animator>();
        audioS = GetComponent<AudioSource>();
    }

    void Update()
    {
        if(Param.modeNo != Const.MODE.MISSION)
        {
            if (isBright)
            {
                judgeTimer += Time.deltaTime;
                if (judgeTimer >= darkTime)
                {
                    isBright = false;
                    anim.SetTrigger("timeout");
                }
            }
        }
    }

    public void PlayEffect()
    {
        // One instant burst whose particle count equals the current combo count, cast to short.
        ParticleSystem.Burst[] bursts = new ParticleSystem.Burst[]
        {
            new ParticleSystem.Burst(0.0f,(short)gm.GetComboCount())
        };
        basePs.emission.SetBursts(bursts);

        ParticleSystem.MainModule mm = basePsSub.main;
        // For example, a combo of 0 gives size 0.1 and rate 0, and a combo of 40 is clamped to 16
        // for both.
        mm.startSize = Mathf.Clamp((short)gm.GetComboCount(), 0.1f, baseLimitNum);

        ParticleSystem.EmissionModule em = basePsSub.emission;
        em.rateOverTime = Mathf.Clamp((short)gm.GetComboCount(), 0f, baseLimitNum);

        basePs.Play(true);
        // From 50 combos the special systems play instead of the normal ones, and num rotates the
        // choice one step per call.
        if (gm.GetComboCount() >= 50)
        {
            spPs[num % ps.Length].Play(true);
        }
        else
        {
            ps[num % ps.Length].Play(true);
        }
        num++;
    }

    public void SetTag(string tag)
    {
        gameObject.tag = tag;
    }

    public void Judge()
    {
        if(Param.modeNo == Const.MODE.MISSION)
        {
            playSe(normalClip);
            return;
        }

        isBright = false;
        // A push 0.6 seconds after Bright grades great, and one at 1.0 second is a plain hit;
        // after a timeout the timer stays at darkTime or more, so any later push is plain.
        if (judgeTimer <= coolTime)
        {
            judgeSr.sprite = judgeSprites[0];
            ParticleSystem.Burst[] bursts = new ParticleSystem.Burst[]
            {
                new ParticleSystem.Burst(0.0f,30)
            };
            judgeParticle.emission.SetBursts(bursts);
            judgeParticle.Play(true);
            // Combo gets 0 for cool and 1 for great, while the plain branch does not call Combo at
            // all.
            gm.Combo(0);
            playSe(coolClip);
        }
        else if (judgeTimer <= greatTime)
        {
            judgeSr.sprite = judgeSprites[1];
            ParticleSystem.Burst[] bursts = new ParticleSystem.Burst[]
            {
                new ParticleSystem.Burst(0.0f,10)
            };
            judgeParticle.emission.SetBursts(bursts);
            judgeParticle.Play(true);
            gm.Combo(1);
            playSe(greatClip);
        }
        else
        {
            judgeSr.sprite = judgeSprites[2];
            playSe(normalClip);
        }
        anim.SetTrigger("judge");
    }

    public void Bright()
    {
        anim.SetTrigger("bright");
        judgeTimer = 0;
        isBright = true;
    }

    public void Push()
    {
        // Clearing isBright first stops Update from firing the timeout trigger after the push.
        isBright = false;
        anim.SetTrigger("push");
        Judge();
    }

    public void Dark()
    {
        isBright = false;
        anim.SetTrigger("dark");
    }

    public void GmDark()
    {
        gm.Dark(this);
    }

    public void playSe(AudioClip clip)
    {
        audioS.PlayOneShot(clip);
    }
}
