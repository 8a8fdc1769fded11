/*
 * Lists three status bar choices, numbered 0 to 2 by their declaration order.
 */
using UnityEngine;

namespace ChartboostSDK
{
    public enum CBStatusBarBehavior
    {
        Ignore,
        RespectButtons,
        Respect
    }
}
