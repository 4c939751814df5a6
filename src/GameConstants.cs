using UnityEngine;

/// <summary>
/// Static fields outlive scene loads, which carries results from GamePlay into GameOver.
/// </summary>
public class GameConstants : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {

    }

    public static bool animaldead= false;

    public static bool isShootFire;

    public static int head_shot=0;

    public static int miss_fire = 0;

    public static int cashachieved = 0;

    public static int totalCash = 0;

    public static bool adshow=false;
}
