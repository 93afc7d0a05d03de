/*
 * Persists mission progress as JSON under the PlayerPrefs key StageClear. There is one StageClear
 * entry per map id, holding the highest cleared stage, the selected stage and per-stage star
 * values. Each StageClearController loads the list once in its constructor and rewrites the whole
 * list on every save, so an instance created before another one saves keeps the older data. The
 * overloads without a Map all use a map with id Normal, so every mission caller shares one entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class Map {
    public string mapId;        // マップID
    public string mapSceneName; // マップのシーン名
    public string mapName;      // マップ名
    public Stage[] stages;      // マップ上のステージ

    /// <summary>
    /// Picks the Japanese or English name from the system language at construction.
    /// </summary>
    public Map(string id, string sceneName, string mapName_jp, string mapName_en, Stage[] stages)
    {
        this.mapId = id;
        this.mapSceneName = sceneName;
        if(Application.systemLanguage == SystemLanguage.Japanese)
        {
            this.mapName = mapName_jp;
        }else
        {
            this.mapName = mapName_en;
        }

        this.stages = stages;
    }
}

public class Stage
{
    public Stage()
    {

    }
}


[System.Serializable]
public class StageStar
{
	public int stageNo;
	public int starCount;

	public StageStar(int stageNo, int starCount = 0){
		this.stageNo = stageNo;
		this.starCount = starCount;
	}
}

[System.Serializable]
public class StageClear
{
    public string mapStageId;  // マップの情報
	/// <summary>
	/// Highest cleared stage index, or -1 when the entry was created only by selecting a stage.
	/// </summary>
	public int clearNo;        // クリアしたステージ
	public int nowNo;          // 選択しているステージ
	public List<StageStar> starCounts;

	public StageClear(string id, int clearNo, int nowNo)
    {
        this.mapStageId = id;
        this.clearNo = clearNo;
        this.nowNo = nowNo;
    }

	/// <summary>
	/// Returns null when no stars are recorded at all, or none for that stage.
	/// </summary>
	public StageStar GetStar(int stageNo){
		if (starCounts == null || starCounts.Count == 0) {
			return null;
		}

		return starCounts.Find (c => c.stageNo == stageNo);
	}

	/// <summary>
	/// Adds a StageStar for a new stage or overwrites the existing value, keeping one record per
	/// stage number.
	/// </summary>
	public void SetStar(int stageNo, int count){
		if (starCounts == null) {
			starCounts = new List<StageStar> ();
		}

		StageStar star = starCounts.Find (c => c.stageNo == stageNo);
		if (star == null) {
			starCounts.Add (new StageStar (stageNo, count));
		} else {
			star.starCount = count;
		}
	}
}

[System.Serializable]
public class StageClearList
{
    public List<StageClear> mapStageClear = new List<StageClear>();
}

public class StageClearController {
	private StageClearList stcl;

	public StageClearController(){
        stcl = LoadStageClearList();
	}

    /// 
    /// ステージレベルをロードする
    /// 
    private StageClearList LoadStageClearList()
    {
		StageClearList stcl = null;
		// A missing or empty key starts a fresh empty list.
		string jsonStr = PlayerPrefs.GetString ("StageClear",string.Empty);
		if (jsonStr != string.Empty) {
			stcl = JsonUtility.FromJson<StageClearList> (jsonStr);
		} else {
			stcl = new StageClearList ();
		}

		return stcl;
    }

    /// 
    /// ステージレベルをセーブする
    /// 
    /// <param name="selectedStageNo">Selected stage no.</param>
    public void SaveStageNowNo(int selectedStageNo)
    {
        SaveStageNowNo(new Map("Normal", "mission", "DummyMap", string.Empty, new Stage[0]), selectedStageNo);
    }

    private void Save()
    {
        string jsonStr = JsonUtility.ToJson(stcl);
		PlayerPrefs.SetString ("StageClear", jsonStr);
    }

    public void SaveStageNowNo(Map map, int selectedStageNo)
    {
        StageClear clear = stcl.mapStageClear.Find(c => c.mapStageId == map.mapId);

		// クリア情報がない場合
        if (stcl.mapStageClear.Count == 0 || clear == null)
        {
            // A first selection creates the entry with clearNo -1, so GetClearStage still reports
            // nothing cleared.
            StageClear stageClear = new StageClear(map.mapId, -1, selectedStageNo);
            stcl.mapStageClear.Add(stageClear);
        }else
        {
            clear.nowNo = selectedStageNo;
        }
        Save();
	}

    public void SaveStageClearNo(int selectedStageNo, int starCount){
		SaveStageClearNo(new Map("Normal", "mission","DummyMap", string.Empty, new Stage[0]), selectedStageNo, starCount);
	}

    public void SaveStageClearNo(Map map, int selectedStageNo, int starCount)
    {
		StageClear clear = stcl.mapStageClear.Find(c => c.mapStageId == map.mapId);

		if (stcl.mapStageClear.Count == 0 || clear == null) {
			StageClear stageClear = new StageClear (map.mapId, selectedStageNo, selectedStageNo);
			stageClear.SetStar(selectedStageNo, starCount);
			stcl.mapStageClear.Add (stageClear);
		} else {
			// clearNo only moves upward, so replaying an earlier mission keeps later progress. The
			// star value is replaced as given, so callers merge earlier stars first.
			if (clear.clearNo < selectedStageNo) {
				clear.clearNo = selectedStageNo;
			}

			// ステージのスコアの更新確認
			StageStar star = clear.GetStar(selectedStageNo);
			if (star == null || star.starCount != starCount) {
				clear.SetStar (selectedStageNo, starCount);
			}
		}
		Save ();
	}

	public int GetStarCountAtStage(int stageNo){
		return GetStarCountAtStage (new Map ("Normal", "mission", "DummyMap", string.Empty, new Stage[0]), stageNo);
	}

	/// <summary>
	/// Returns 0 when the map or the stage has no record, which counts as no stars.
	/// </summary>
	public int GetStarCountAtStage(Map map, int stageNo){
		StageClear clear = stcl.mapStageClear.Find (c => c.mapStageId == map.mapId);
		if (stcl.mapStageClear.Count == 0 || clear == null) {
			return 0;
		}

        StageStar star = clear.starCounts.Find(c => c.stageNo == stageNo);
		if (star == null) {
			return 0;
		}
		return star.starCount;
	}

	public int GetClearStage(){
		return GetClearStage (new Map ("Normal", "mission","DummyMap", string.Empty, new Stage[0]));
	}

	/// <summary>
	/// Returns -1 before any mission is cleared, so callers adding 1 get a count of zero cleared
	/// missions.
	/// </summary>
	public int GetClearStage(Map map){
		StageClear clear = stcl.mapStageClear.Find (c => c.mapStageId == map.mapId);
		if (stcl.mapStageClear.Count == 0 || clear == null)
			return -1;
		return clear.clearNo;
	}
}
