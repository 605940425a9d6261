/*
 * Vertical or horizontal choice; Joystick's nested Direction enum shadows this one inside it.
 */
using UnityEngine;

public enum Direction
{
    Vertical,
    Horizontal,
}
