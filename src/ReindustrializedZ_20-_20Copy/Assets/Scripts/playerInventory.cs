/*
 * Holds one static tier counter that playerShoot reads every frame to choose its shot.
 */
using UnityEngine;

public class playerInventory : MonoBehaviour {
    public static int tier = 0;
    public static void Increment()
    {
        tier++;
    }

    public static void Decrement()
    {
        tier--;
    }

    public static int GetTier()
    {
        return tier;
    }
}
