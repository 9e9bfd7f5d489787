/*
 * Reschedules local push notifications through the UTNotifications manager whenever a race starts,
 * the app pauses or it quits. Each reschedule cancels all pending notifications first. It then
 * adds a fuel-full notice only while energy is not full, and always re-adds a repeating come-back
 * notice, so the latest schedule replaces earlier ones.
 */
using System;
using UnityEngine;

public class PushController : MonoBehaviour
{
    ///// ID для отдельных push-уведомлений /////

    private const int FuelFullScheduledNotificationId = 1;
    private const int ComeBackRepeatingNotificationId = 2;
    private const int DailyRaceScheduledNotificationId = 3;

    ///// Профиль push-уведомлений /////

    private const string notificationProfile = "default";

    /// <summary>
    /// 172800 seconds is 48 hours, used both as the first delay and as the repeat interval.
    /// </summary>
    private const int SecondsForRepeatedNotificationAfterClosingApplication = 172800;

    private DateTime m_nextDailyTime;

    private void OnEnable()
    {
        LoadOfGame.StartOfRaceEvent += ListenerOfStartRaceEvent;
    }

    private void OnDisable()
    {
        LoadOfGame.StartOfRaceEvent -= ListenerOfStartRaceEvent;
    }

    private void Start()
    {
        UTNotifications.Manager.Instance.Initialize(true);
    }

    private void ListenerOfStartRaceEvent(RaceType raceType)
    {
        ScheduleNotifications();
    }

    private void OnApplicationQuit()
    {
        ScheduleNotifications();
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        // Only the pausing transition schedules; resuming with false does nothing.
        if (pauseStatus)
        {
            ScheduleNotifications();
        }
    }

    private void ScheduleNotifications()
    {
        // Cancelling first stops an old fuel notice from staying queued when energy is now full or
        // the refill time has changed.
        UTNotifications.Manager.Instance.CancelAllNotifications();

        if (!EnergyController.Instance.IsEnergyFull())
        {
            ScheduleNotificationOfFullFuel();
        }

        ScheduleRepeatedNotificationAfterClosingApp();
    }

    private void ScheduleNotificationOfFullFuel()
    {
        var title = LocalizationManager.Instance.GetLocalizedValue("push_title_fuel_is_full");
        var text = LocalizationManager.Instance.GetLocalizedValue("push_text_fuel_is_full");

        // The delay is the energy controller's remaining seconds to full at the moment of
        // scheduling.
        UTNotifications.Manager.Instance.ScheduleNotification(
            EnergyController.Instance.GetSecondsToFullFillEnergy(), title, text, FuelFullScheduledNotificationId, null,
            notificationProfile);
    }


    private void ScheduleRepeatedNotificationAfterClosingApp()
    {
        var title = LocalizationManager.Instance.GetLocalizedValue("push_title_repeated_after_close_app");
        var text = LocalizationManager.Instance.GetLocalizedValue("push_text_repeated_after_close_app");

        UTNotifications.Manager.Instance.ScheduleNotificationRepeating(SecondsForRepeatedNotificationAfterClosingApplication,
            SecondsForRepeatedNotificationAfterClosingApplication, title, text, ComeBackRepeatingNotificationId,
            null, notificationProfile);
    }
}
