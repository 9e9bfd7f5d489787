/*
 * Adjusts the catch-up between player and enemy after each wave once the tutorial is completed. If
 * the player pushed Awesome or Good while not ahead, the player's acceleration rate is boosted and
 * the enemy's is multiplied by BRAKER_ACCELERATION_COEFFICIENT_MULTIPLIER. If the player pushed
 * Late or Early while not behind, the roles reverse. The boost grows with the gap and with how the
 * two sides' notifications compare. At the next overtake, StopCatching scales the larger rate by
 * the stop multiplier. The first wave applies only when the enemy leads by at least 10.
 */
using UnityEngine;

public class SmartEnemyControl : MonoBehaviour
{
    private void OnEnable()
    {
        GameControl.WavePassed += WavePassed;
    }
    private void OnDisable()
    {
        GameControl.WavePassed -= WavePassed;
    }
    private void OnDestroy()
    {
        GameControl.PlacesChanged -= StopCatching;
    }

    private void WavePassed(TypeOfPushNotification[] playerNotifications, TypeOfPushNotification[] enemyNotifications)
    {
        // Returning here skips clearing m_isFirstWave, so the first wave handled after the
        // tutorial still needs the 10-unit lead.
        if (DataOfGame.Instance.TutorialStatus != TutorialStatus.Completed) {
            return;
        }
                
        float distancePlayer = GameControl.Instance.PlayerYacht.Distance;
        float distanceEnemy = GameControl.Instance.EnemyYacht.Distance;

        if (!m_isFirstWave || (m_isFirstWave && distanceEnemy - distancePlayer >= m_distanceBetweenEnemyAndPlayerToTurnFirstWaveOn))
        {
            bool playerPushed = CheckNotificationArrayHasValue(playerNotifications, TypeOfPushNotification.Awesome)
                || CheckNotificationArrayHasValue(playerNotifications, TypeOfPushNotification.Good);
            // At equal distances both position flags are true, so either branch may apply; the
            // correct-push branch is checked first.
            bool playerIsBehind = distancePlayer <= distanceEnemy;

            bool playerDidNotPushed = CheckNotificationArrayHasValue(playerNotifications, TypeOfPushNotification.Late)
                || CheckNotificationArrayHasValue(playerNotifications, TypeOfPushNotification.Early);

            bool playerIsAhead = distancePlayer >= distanceEnemy;

            bool playerWasCorrectlyPushing = playerPushed && playerIsBehind;
            bool playerWasIncorrectlyPushing = playerDidNotPushed && playerIsAhead;
            // The gap fraction is capped at 1. With the 30 maximum, a gap of 15 gives 0.5 and a
            // gap of 45 gives 1.
            m_distanceCoefficient = Mathf.Clamp(Mathf.Abs(distanceEnemy - distancePlayer) / m_maxDistanceForDistanceCoefficient, 0.0f, 1.0f);
            if (playerWasCorrectlyPushing)
            {
 
                m_coeffMultiplier = GetCoeffMultiplier(playerNotifications, enemyNotifications, true);
                PlayerStartCatchingEnemy();
            }
            else if (playerWasIncorrectlyPushing)
            {             
                m_coeffMultiplier = GetCoeffMultiplier(playerNotifications, enemyNotifications, false);
                EnemyStartCatchingPlayer();
            }
        }

        m_isFirstWave = false;
    }

    private void PlayerStartCatchingEnemy()
    {
        StartCatching();
        // The factor is kept at 1 or more, so a small gap never reduces the trailing side.
        // This multiplies the value the wave already set, so it only applies until the next wave
        // or start resets it.
        GameControl.Instance.PlayerYacht.coeffForIncreasingAcceleration *= Mathf.Max(1f, StaticManagerGame.CATCHER_ACCELERATION_COEFFICIENT_MULTIPLIER * m_coeffMultiplier * m_distanceCoefficient);
        GameControl.Instance.EnemyYacht.coeffForIncreasingAcceleration *= StaticManagerGame.BRAKER_ACCELERATION_COEFFICIENT_MULTIPLIER;
    }
    private void EnemyStartCatchingPlayer()
    {
        StartCatching();
        GameControl.Instance.EnemyYacht.coeffForIncreasingAcceleration *= Mathf.Max(1f, StaticManagerGame.CATCHER_ACCELERATION_COEFFICIENT_MULTIPLIER * m_coeffMultiplier * m_distanceCoefficient);
        GameControl.Instance.PlayerYacht.coeffForIncreasingAcceleration *= StaticManagerGame.BRAKER_ACCELERATION_COEFFICIENT_MULTIPLIER;
    }

    /// <summary>
    /// Subscribes StopCatching once, however many catch-ups come before the overtake; OnDestroy
    /// removes it if no overtake came.
    /// </summary>
    private void StartCatching()
    {
        GameControl.PlacesChanged -= StopCatching;
        GameControl.PlacesChanged += StopCatching;
    }
    private void StopCatching()
    {
        // The side with the larger acceleration rate is treated as the catcher and scaled; on a
        // tie, the player's rate is scaled.
        if (GameControl.Instance.EnemyYacht.coeffForIncreasingAcceleration > GameControl.Instance.PlayerYacht.coeffForIncreasingAcceleration)
        {
            GameControl.Instance.EnemyYacht.coeffForIncreasingAcceleration *= StaticManagerGame.STOP_CATCHING_ACCELERATION_COEFFICIENT_MULTIPLIER;
        }
        else
        {
            GameControl.Instance.PlayerYacht.coeffForIncreasingAcceleration *= StaticManagerGame.STOP_CATCHING_ACCELERATION_COEFFICIENT_MULTIPLIER;
        }
        GameControl.PlacesChanged -= StopCatching;
    }

    /// <summary>
    /// Starts at 1. For each part, when the player is behind it adds the player's step value and
    /// subtracts the enemy's, and otherwise it does the reverse. For example, a player step of 0.2
    /// and an enemy step of 0.1 with the player behind give 1 + 0.2 − 0.1 = 1.1. The enemy array
    /// must be at least as long as the player's.
    /// </summary>
    private float GetCoeffMultiplier(TypeOfPushNotification[] playerNotifications, TypeOfPushNotification[] enemyNotifications, bool isPlayerBehind)
    {
        float result = 1.0f;
        for (int i = 0; i< playerNotifications.Length; i++)
        {
            result += (isPlayerBehind ? 1 : -1) * GetPartOfCoefficientMultiplier(playerNotifications[i]);
            result += (isPlayerBehind ? -1 : 1) * GetPartOfCoefficientMultiplier(enemyNotifications[i]);
        }

        return result;
    }

    private float GetPartOfCoefficientMultiplier(TypeOfPushNotification notifications)
    {
        // Indexed by the notification's integer value.
        return StaticManagerGame.NOTIFICATION_STEP_ACCELERATION_COEFFICIENT_MULTIPLIER[(int)notifications];
    }

    private bool CheckNotificationArrayHasValue(TypeOfPushNotification[] array, TypeOfPushNotification value)
    {
        for (int i = 0; i < array.Length; i++)
        {
            if (array[i] == value)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// The gap at which m_distanceCoefficient reaches 1.
    /// </summary>
    private float m_maxDistanceForDistanceCoefficient = 30f;
    private float m_distanceBetweenEnemyAndPlayerToTurnFirstWaveOn = 10f;
    private bool m_isFirstWave = true;
    /// <summary>
    /// This and m_distanceCoefficient are recomputed on each applied wave and used right after by
    /// the catch methods.
    /// </summary>
    private float m_coeffMultiplier = 1.0f;
    private float m_distanceCoefficient = 1f;
}
