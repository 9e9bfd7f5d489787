/*
 * Serializable pair of integer arrays for soft and hard currency rewards.
 */
using System;

[Serializable]
public struct LevelUpRewards {
    public int[] SoftCurrency;
    public int[] HardCurrency;
}
