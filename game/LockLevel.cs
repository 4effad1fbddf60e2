using UnityEngine;

public class LockLevel : MonoBehaviour
{
    // Level scenes are named "Level<world>.<level>". Only "World1" is ever loaded, and OnNextClick's
    // "Level1.x" naming reaches at most nine levels.
    public static int worlds = 1;
    public static int levels = 9;
}
