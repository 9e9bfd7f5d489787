/*
 * Serializable enum of three race difficulties, Easy, Normal and Hard, numbered 0 to 2.
 */
using System;

[Serializable]
public enum RaceDifficultyType {
    Easy, 
    Normal, 
    Hard
}
