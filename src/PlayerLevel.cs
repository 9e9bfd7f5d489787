/*
 * Tracks a player's experience and the level derived from it, recomputing both on every change.
 * Level thresholds follow a Fibonacci-like series scaled by a coefficient. Level 2 starts at the
 * first level-up experience E, level 3 at 2E times the coefficient, and each later threshold is
 * the floored sum of the two before it times the coefficient. GetLevelByExperienceFibonacci walks
 * the series upward, and GetExperienceByLevelFibonacci returns the threshold at which a level
 * starts.
 */
using System;

[Serializable]
public class PlayerLevel {
    private int m_level;
    private int m_experience;

    public PlayerLevel(int experience = 0) {
        m_experience = experience;
        m_level = GetLevelByExperienceFibonacci(m_experience);
    }

    public int Level {
        get {
            return m_level;
        }
    }

    public int Experience {
        get {
            return m_experience;
        }
    }

    public void AddExperience(int count) {
        m_experience += count;
        m_level = GetLevelByExperienceFibonacci(m_experience);
    }

    public void SetLevel(int level) {
        // Experience is set to the exact starting threshold of the level, so recomputing the level
        // from it gives the same level back.
        m_experience = GetExperienceByLevelFibonacci(level);
        m_level = level;
    }

    public int GetExperienceByLevel(int experience) {
        return 0;
    }

    private int GetExperienceByLevelFibonacci(int lvl) {
        var i = 1;
        var minExpToNextLVl = StaticManager.EXPERIENCE_FOR_FIRST_LEVEL_UP;
        var newNum = 0;
        var prevNum = minExpToNextLVl;
        var currNum = minExpToNextLVl;
        var decFib = StaticManager.FIBONACCI_COEFFICIENT;
        if (lvl >= 3) {
            newNum = (int)((currNum + prevNum) * decFib);

            // With E at 100 and a coefficient of 1, the thresholds are 100, 200, 300 and 500;
            // level 4 takes one pass of this loop and returns 300. Levels 1 and below return 0.
            while (i < lvl - 2) {
                i += 1;
                prevNum = currNum;
                currNum = newNum;
                var buffer = (currNum + prevNum) * decFib;
                newNum = (int)Math.Floor(buffer);
            }
        } else if (lvl == 2) {
            newNum = StaticManager.EXPERIENCE_FOR_FIRST_LEVEL_UP;
        } else {
            newNum = 0;
        }
        return newNum;
    }

    private int GetLevelByExperienceFibonacci(int experience) {
        var lvl = 1;
        var minExpToNextLVl = StaticManager.EXPERIENCE_FOR_FIRST_LEVEL_UP;
        if (experience >= minExpToNextLVl) {
            lvl += 1;
            var prevNum = minExpToNextLVl;
            var currNum = minExpToNextLVl;
            var decFib = StaticManager.FIBONACCI_COEFFICIENT;
            var newNum = (int)((currNum + prevNum) * decFib);

            // With E at 100, a coefficient of 1 and 350 experience: 350 ≥ 200 gives level 3, 350 ≥
            // 300 gives level 4, and 350 < 500 stops the loop at level 4.
            while (experience >= newNum) {
                lvl += 1;
                prevNum = currNum;
                currNum = newNum;
                var buffer = (currNum + prevNum) * decFib;
                newNum = (int)Math.Floor(buffer);
            }
        }
        return lvl;
    }
}
