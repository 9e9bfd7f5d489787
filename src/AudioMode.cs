/*
 * Lists two audio modes, Menu and Game, numbered 0 and 1 by default.
 */
using UnityEngine;

public enum AudioMode {
    Menu,
    Game
}
