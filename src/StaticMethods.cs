/*
 * Shared static helpers: stat ratings, yacht sprite loading from Resources, direct-child lookup
 * and random values for notification outcomes.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class StaticMethods
{
    /// <summary>
    /// Indexed by spec type number, so only types 0–2 are valid.
    /// </summary>
    private static float[] ratingsCoefficients = new float[] { 0.66f, 16.6f, 50f };

    public static int GetRatingBySpec(float amount, int specTypeNumber)
    {
        // Truncates: 0.66 × 30 = 19.8 gives a rating of 19.
        return (int)(ratingsCoefficients[specTypeNumber] * amount);
    }

    public static int GetTotalRating(float[] valuesSpecs)
    {
        float rating = 0f;

        for (int i = 0; i < valuesSpecs.Length; i++)
        {
            // Array position stands for the spec type, and each term is truncated before it is
            // summed.
            rating += GetRatingBySpec(valuesSpecs[i], i);
        }

        return (int)rating;
    }

    public static Sprite GetYachtSprite(int spriteID, bool isLocked)
    {
        string spritePath = string.Empty;

        if (!isLocked)
        {
            spritePath = StaticManager.YACHT_SPRITE_PATH + spriteID;
        }
        else
        {
            spritePath = StaticManager.YACHT_SPRITE_LOCKED;
        }

        Sprite resultSprite = Resources.Load<Sprite>(spritePath);

        // A missing sprite is logged and null is returned.
        if (resultSprite == null)
        {
            Debug.Log("There is no sprite for this YachtModel! YachtModel ID: " + spriteID);
        }
        return resultSprite;
    }

    public static Transform[] GetFirstChildrens(Transform parent, bool withInactive = false)
    {
        // GetComponentsInChildren includes the parent itself and all descendants, and the parent
        // test keeps only direct children. The result is sized by childCount, so when inactive
        // children are excluded the trailing slots stay null.
        Transform[] parentChildrens = parent.GetComponentsInChildren<Transform>(withInactive);

        Transform[] result = new Transform[parent.childCount];

        int j = 0;
        foreach (Transform child in parentChildrens)
        {
            if (child.parent == parent)
            {
                result[j] = child;
                j++;
            }
        }
        return result;
    }

    public static float GetRandomResultFromResultNotification(TypeOfPushNotification resNotification)
    {
        if (resNotification == TypeOfPushNotification.Bad)
        {
            // Random.Range with floats includes both ends. Bad gives 0.6–1, Good gives 0.1–0.5,
            // and any other type gives 0.
            return Random.Range(0.6f, 1f);
        }
        else if (resNotification == TypeOfPushNotification.Good)
        {
            return Random.Range(0.1f, 0.5f);
        }
        return 0f;
    }
}
