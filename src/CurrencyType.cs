/*
 * Serializable enum of three currency kinds, Soft, Hard and Reputation, numbered 0 to 2.
 */
using System;

[Serializable]
public enum CurrencyType
{
    Soft,
    Hard,
    Reputation
}
