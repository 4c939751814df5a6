/*
 * Tracks a character's hit points and turns damage into a hit or death reaction. ApplyDamage
 * subtracts the damage, clamps at zero and ignores calls once the points are gone, so death is
 * handled only once. DeathOrAlive plays the Hit clip, or on death lets AnimalAIUpdated handle
 * dying if that component is present, otherwise plays Death itself, and then counts the kill with
 * the scene's GameManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class GeneralCharacterDamage : MonoBehaviour
{
    public Image health;

    public float hitPoints;
    public float TotalHitPoints;


    // Use this for initialization
    void Start()
    {
        TotalHitPoints = hitPoints;
    }

    public void ApplyDamage(float damage)
    {
        if (hitPoints <= 0)
            return;
        // With 50 points, 30 damage leaves 20 and plays Hit; another 30 clamps to 0 and triggers
        // death.
        if (hitPoints - damage > 0)
        {
            hitPoints -= damage;
            Debug.Log("Hit Points " + hitPoints);

        }
        else
        {
            hitPoints = 0;
        }

        if (hitPoints <= 0)
        {

            DeathOrAlive(true);


        }
        else
        {
            DeathOrAlive(false);

        }



    }

    void Die()
    {
        transform.GetChild(0).gameObject.SetActive(false);

        transform.GetComponent<Animation>().Play("Death");

        Debug.Log("Died");
    }

    public void DeathOrAlive(bool dead_or_alive)
    {
        if (!dead_or_alive)
        {
            transform.GetComponent<Animation>().Play("Hit");
        }
        else
        {
         

            if (transform.GetComponent<AnimalAIUpdated>())
            {
                transform.GetComponent<AnimalAIUpdated>().animalDeadMethod();

            }
            else
            {

                Die();
            }

            FindObjectOfType<GameManager>().UpdateCount();


        }

    }

    void callLevelEnd()
    {
        transform.gameObject.SetActive(false);
    }

}
