/*
 * Sign constants for facing, multiplied into localScale.x by Map, NPC and Player.
 */
using UnityEngine;

public class Direct
{
    public const float LEFT = -1;
    public const float RIGHT = 1;
    public const float UP = -1;
    public const float DOWN = 1;
}
