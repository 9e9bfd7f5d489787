/*
 * Serializable enums for three water object kinds and four wave result grades.
 */
using System;

[Serializable]
public enum TypeOfWaterObjects {
    Wave,
    Start,
    Finish
}

[Serializable]
public enum WaveResultType {
    Early, 
    Late, 
    Good, 
    Awesome, 
}
