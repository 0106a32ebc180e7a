/*
 * Holds the one string constant Coin so callers share a single spelling.
 */
using UnityEngine;

public class Tags {
    public const string Coin = "Coin";
}
