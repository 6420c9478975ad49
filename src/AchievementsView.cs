/*
 * Creates an Achievements tracker on start and listens for unlocks, passing each to on_achieve
 * subscribers and analytics and queueing a banner for it. Update shows queued banners one at a
 * time, each replacing the previous one after ttl seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AchievementsView : MonoBehaviour
{
	public System.Action<Achievement> on_achieve = (a) => { };
	public GameObject achievement_banner_fab;

	Achievements achievements;

	GameObject banner_go;

	List<AchievementNotificationData> queued_notifications = new List<AchievementNotificationData> ();

	/// <summary>
	/// -1 means no banner is timing; otherwise it holds the Unix-epoch seconds when the current
	/// banner appeared.
	/// </summary>
	double last_notification_time = -1;
	double ttl = 3;

	// Use this for initialization
	void Start ()
	{
		achievements = new Achievements ();
		achievements.Init (this);

		achievements.on_achieve += OnAchieveListener;
	}

	public List<Achievement> GetAchievements ()
	{
		return achievements.GetAchievements ();
	}
	void OnAchieveListener (Achievement achievement)
	{
		queued_notifications.Add (new AchievementNotificationData (achievement));

		on_achieve (achievement);

		WarAnalytics.CompleteAchievement (achievement);
	}

	void Update ()
	{
		// clean up any expired notifications ...
		// if we have something in the queue, take it off and show it
		if ((queued_notifications.Count > 0 && last_notification_time == -1)
		   || (last_notification_time != -1 && (Util.ToUnixEpoch (DateTime.Now) - last_notification_time) > ttl)) {
			// Reached when items wait and nothing is timing, or the current banner has outlived
			// ttl.
			if (banner_go != null) {
				banner_go.GetComponent<AchievementNotification> ().Dismiss ();
			}

			if (queued_notifications.Count > 0) {
				// show it
				banner_go = Instantiate (achievement_banner_fab);
				banner_go.transform.SetParent (UnityUtil.GetRootCanvas ().transform, false);
				banner_go.GetComponent<AchievementNotification> ().Init (queued_notifications [0]);
				queued_notifications.RemoveAt (0);
				last_notification_time = Util.ToUnixEpoch (DateTime.Now);
			} else {
				// Resetting to -1 stops this branch from repeating every frame until a
				// notification is queued.
				last_notification_time = -1;
			}
		}
	}
}
