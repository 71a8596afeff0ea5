/*
 * Enumerates placement directions, with None at 0 as the default and AllD as the last member.
 */
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace LanroTra.ObjectToFill.Place
{
    public enum Direction
    {
        None,
        Right,
        Left,
        LeftUpD,
        RightLowerD,
        RightUpD,
        LeftLowerD,
        AllD,
    }
}
