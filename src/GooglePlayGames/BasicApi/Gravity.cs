/*
 * Popup placement values, each one an axis bit plus a side bit.
 */
namespace GooglePlayGames.BasicApi
{
    using UnityEngine;

    public enum Gravity {
        TOP = (1 << 4) | (1 << 5),
        BOTTOM = (1 << 4) | (1 << 6),
        LEFT = (1 << 0) | (1 << 1),
        RIGHT = (1 << 0) | (1 << 2),
        CENTER_HORIZONTAL = 1 << 0
    }
}
