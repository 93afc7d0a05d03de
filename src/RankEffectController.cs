/*
 * Shows a rank result. SetRank either loads the sprites under Resources/Rank/<rank> into the
 * animation images, or, for "-", shows the unranked object and hides this one. PlayEffect then
 * plays every particle system in the set for SS, S, A or B.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankEffectController : MonoBehaviour
{
    private string rank;
    public ParticleSystem[] effectSS;
    public ParticleSystem[] effectS;
    public ParticleSystem[] effectA;
    public ParticleSystem[] effectB;


    public Image[] rankAnimImages;

    public GameObject unRankedObj;

    public void SetRank(string n)
    {
        rank = n;
        if(rank == "-")
        {
            unRankedObj.SetActive(true);
            gameObject.SetActive(false);
        }
        else
        {
            Sprite[] sprites = Resources.LoadAll<Sprite>("Rank/" + rank);
            for (int i = 0; i < rankAnimImages.Length; i++)
            {
                // The last image reuses the second-to-last sprite, so the folder needs one fewer
                // sprite than there are images; with 4 images, images 2 and 3 both get sprites[2].
                if (i == rankAnimImages.Length - 1)
                {
                    rankAnimImages[i].sprite = sprites[i - 1];
                }
                else
                {
                    rankAnimImages[i].sprite = sprites[i];
                }
            }
            unRankedObj.SetActive(false);
        }      
    }

    public void PlayEffect()
    {
        // Any other rank, including "-", plays nothing.
        switch (rank)
        {
            case "SS":
                foreach (ParticleSystem p in effectSS)
                {
                    p.Play(true);
                }
                break;
            case "S":
                foreach (ParticleSystem p in effectS)
                {
                    p.Play(true);
                }
                break;
            case "A":
                foreach (ParticleSystem p in effectA)
                {
                    p.Play(true);
                }
                break;
            case "B":
                foreach (ParticleSystem p in effectB)
                {
                    p.Play(true);
                }
                break;
        }
    }
}
