/*
 * Holds one play's result for a single mode as public int fields, marked serializable so
 * JsonUtility can write it inside a BestScoreList.
 */
using UnityEngine;

[System.Serializable]
public class BestScore
{
    public int modeNo;
    public int tapCount;
    public int coolCount;
    public int greatCount;
    public int goodCount;
    public int missCount;
    public int comboCount;
    public int score;

    /// <summary>
    /// Takes score second, ahead of the hit counts, while the fields list it last.
    /// </summary>
    public BestScore(int modeNo, int score, int tap, int cool, int great, int good, int miss, int combo)
    {
        this.modeNo = modeNo;
        this.tapCount = tap;
        this.coolCount = cool;
        this.greatCount = great;
        this.goodCount = good;
        this.missCount = miss;
        this.comboCount = combo;
        this.score = score;
    }
}
