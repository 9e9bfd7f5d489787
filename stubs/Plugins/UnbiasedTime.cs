// Stand-in for Unbiased Time: the clock is the engine stand-in's Host.Now (machine time plus
// simulated time).
using System;
using UnityEngine;

public class UnbiasedTime
{
    public static readonly UnbiasedTime Instance = new UnbiasedTime();

    public DateTime Now()
    {
        return Host.Now;
    }
}
