/*
 * Inside Percent.View this name hides UnityEngine.ScreenOrientation, so unqualified uses get this
 * enum.
 */
using UnityEngine;

namespace Percent.View
{
    enum ScreenOrientation
    {
        VERTICAL,
        HORIZONTAL
    }
}
