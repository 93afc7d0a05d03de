/*
 * Builds the mission select list from saved progress, showing every cleared mission plus the next
 * one. It also totals the earned stars against the possible maximum.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionSelector : MonoBehaviour
{
    // ボタンのプレファブ
    public GameObject missionSelectButtonObj;

    // スクロール
    public ScrollRect scroll;

    public Text starCountTxt;
    public Text starTotalCountTxt;

	BGMController bc;
	[SerializeField] public AudioClip menuClip1;
    // Use this for initialization
    void Start()
    {
		bc = FindObjectOfType<BGMController> ();
		if (!bc.isPlaying ())
		{
			bc.playMusic (menuClip1);
		}

        CreateButton();
    }

    // 表示するボタンを動的に生成する
    private void CreateButton()
    {
        StageClearController scc = new StageClearController();

        int starCount = 0;
        int cnt = 0;
        // With clearNo -1 only mission 0 appears; with clearNo 3, missions 0–4 appear and only
        // mission 4 is marked uncleared.
        for (var i = 0; i < scc.GetClearStage() + 2; i++)
        {
            GameObject button = Instantiate(missionSelectButtonObj);

            // ボタンの親要素を指定する
            button.transform.SetParent(content, false);
            button.GetComponent<MissionSelectButton>().setMissionNo(i,scc,(i <= scc.GetClearStage()));
            cnt = scc.GetStarCountAtStage(i);
            // Counts the digit 1 in the stored value, so 111 gives 3 stars and 101 gives 2.
            starCount += cnt.ToString().Length-cnt.ToString().Replace("1",string.Empty).Length;
         }
        
	 	scroll.horizontalNormalizedPosition=1;

        starCountTxt.text = starCount.ToString();
        starTotalCountTxt.text = ((scc.GetClearStage() + 1) * 3).ToString();

    }

	[SerializeField] public Transform content;
}
