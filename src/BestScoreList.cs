/*
 * Wraps the list in an object, since JsonUtility serializes objects and not a bare top-level list.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class BestScoreList
{
    public List<BestScore> bestScores = new List<BestScore>();
}
