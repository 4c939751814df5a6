/*
 * Keeps an enemy's name and hit points, with HP starting at maxHP.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour
{

    public string monsterName = "Bob the Enemy";

    public int maxHP = 100;
    public int HP;

    // Use this for initialization
    void Start()
    {
        HP = maxHP;
    }
}
