using UnityEngine;

public class MotorCamera : MonoBehaviour
{
    // GameMenu sets it to 0 at the race start and at game over.
    public static int Switch;
}
