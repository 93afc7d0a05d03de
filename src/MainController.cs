/*
 * Handles app-wide lifecycle. It initializes local notifications on wake and maps the Android back
 * key to quitting from scene 0 or returning to scene 0. On pause it schedules a reminder
 * notification, which is cancelled when the app resumes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainController : MonoBehaviour
{
	void Awake()
	{
		UniLocalNotification.Initialize();
	}

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
		if((Application.platform == RuntimePlatform.Android) && Input.GetKeyDown(KeyCode.Escape))
        {
			if (SceneManager.GetActiveScene().buildIndex == 0)
			{
				Application.Quit();
			}
			else
			{
				SceneManager.LoadScene(0);
			}
		}
    }

	void OnApplicationPause(bool pause)
	{
		if (!pause)
		{
			UniLocalNotification.CancelAll(); // 保留した通知をすべてキャンセル
		}
		else
		{
			// Seconds until the reminder fires. When the app is paused outside 08:00–09:59, the
			// week is pushed to the next 08:00; for example, pausing at 22:30 adds 9h30m, giving
			// 639000.
			var triggerTime = 604800; // 1週間
			if (System.DateTime.Now.Hour <= 7 || System.DateTime.Now.Hour >= 10)
			{
				var daysAhead = 1; // 何日後の8時0分
				if (System.DateTime.Now.Hour <= 7)
				{
					daysAhead = 0;
				}

				var nextEight = new System.DateTime(System.DateTime.Now.AddDays(daysAhead).Year, System.DateTime.Now.AddDays(daysAhead).Month, System.DateTime.Now.AddDays(daysAhead).Day, 8, 0, 0);
				var untilEight = nextEight - System.DateTime.Now;
				triggerTime += untilEight.Hours * 3600 + untilEight.Minutes * 60 + untilEight.Seconds;
			}

			string notificationMessage = string.Empty;
			if(Application.systemLanguage == SystemLanguage.Japanese){
				notificationMessage = "タップする？";
			}else{
				notificationMessage = "How about taps ?";
			}

			UniLocalNotification.Register(triggerTime, notificationMessage, "Luminous Tap");
		}
	}
}
