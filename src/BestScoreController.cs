/*
 * Keeps per-mode best results in PlayerPrefs under the key "BestScore" as one JSON-encoded
 * BestScoreList. The constructor loads that list once into bsl. SaveBestScore edits the list in
 * memory and rewrites the whole JSON on each call, and GetBestScore reads only from memory.
 */
using UnityEngine;

public class BestScoreController
{
    private BestScoreList bsl;

    public BestScoreController()
    {
        bsl = LoadBestScoreList();
    }

    private BestScoreList LoadBestScoreList()
    {
        BestScoreList re = null;

        // A missing key returns the empty default, which leads to a fresh empty list instead of
        // parsing.
        string t = PlayerPrefs.GetString("BestScore", string.Empty);

        if (t != string.Empty)
        {
            re  = JsonUtility.FromJson<BestScoreList>(t);
        }
        else
        {
            re = new BestScoreList();
        }
        return re;
    }

    private void Save()
    {
        string json = JsonUtility.ToJson(bsl);
        PlayerPrefs.SetString("BestScore", json);
    }

    public void SaveBestScore(Const.MODE modeNo, int score, int tap, int cool, int great, int good, int miss, int combo)
    {
        // The stored entry is overwritten without comparing scores, so any check that the new
        // result is better has to happen before this call.
        BestScore bs = bsl.bestScores.Find(c => c.modeNo == (int)modeNo);
        if(bsl.bestScores.Count == 0 || bs == null)
        {
            BestScore newBS = new BestScore((int)modeNo, score, tap, cool, great, good, miss, combo);
            bsl.bestScores.Add(newBS);
        }
        else
        {
            bs.score = score;
            bs.tapCount = tap;
            bs.coolCount = cool;
            bs.greatCount = great;
            bs.goodCount = good;
            bs.missCount = miss;
            bs.comboCount = combo;
        }
        Save();
    }

    public BestScore GetBestScore(Const.MODE modeNo)
    {
        // Returns null for a mode that has never been saved.
        return bsl.bestScores.Find(c => c.modeNo == (int)modeNo);
    }
}
