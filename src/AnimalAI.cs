/*
 * Drives one animal's animation and what happens when it dies or escapes. Start caches the
 * Animation and the optional NavMeshAgent, finds the GameManager on the LevelManager object and
 * randomly decides whether the animal has a target. Update then replays the matching clip every
 * frame until the shared GameConstants.animaldead flag is set. Hit code calls DeathOrAlive, which
 * either queues the hit clip or plays death, disables the agent, reports the kill and hides the
 * object two seconds later. Touching a missedPoint collider reports a miss instead.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class AnimalAI : MonoBehaviour
{

    public enum WantToSetTargetAtStartOrOnShoot
    {
        AtStart,
        OnShoot
    };

    public WantToSetTargetAtStartOrOnShoot setTargetAtStartOrOnShoot = WantToSetTargetAtStartOrOnShoot.AtStart;

    public enum AnimalAnimationState
    {
        Idle,
        Walk,
        Run
    };

    public AnimalAnimationState animalAnimationState = AnimalAnimationState.Idle;

    public enum TargetSetForAnimal
    {

        True,
        False
    };

    public TargetSetForAnimal target_set_for_animal = TargetSetForAnimal.False;
    public Transform[] animalTargetForNavaMesh;
    NavMeshAgent animal_navMeshAgent;
    Animation animation_component;
    /// <summary>
    /// Clips are chosen by position: 0 idle, 1 walk, 2 run, 3 hit, 4 death, so the array needs at
    /// least five entries.
    /// </summary>
    public string[] animations_name;
    public GameManager gameManger;



    // Use this for initialization
    void Start()
    {
        animation_component = GetComponent<Animation>();

        if (transform.GetComponent<NavMeshAgent>())
        {
            animal_navMeshAgent = GetComponent<NavMeshAgent>();
        }


        // This overwrites any value set in the Inspector, so the scene must contain an object
        // named LevelManager that carries a GameManager.
        gameManger = GameObject.Find("LevelManager").transform.GetComponent<GameManager>();
       // Random.Range with int bounds excludes the upper bound, so with two enum values the index
       // is 0 or 1 and True and False are equally likely.
       target_set_for_animal= GetRandomEnum<TargetSetForAnimal>();
        Debug.Log(" Target Set For Animal :"+ target_set_for_animal);

        // Setting the flag here lets the OnShoot branches in playAnimation pass from the first
        // frame.
        GameConstants.isShootFire = true;

    }

    private void playAnimation()
    {

        switch (target_set_for_animal)
        {

            case TargetSetForAnimal.False:
                animalAnimationState = AnimalAnimationState.Idle;
                animation_component.Play(animations_name[0]);

                break;

            case TargetSetForAnimal.True:
                // With a target, the clip follows animalAnimationState, but nothing in this class
                // sets Walk or Run; only the public field can move the state there.
                if (animalAnimationState == AnimalAnimationState.Walk)
                {
                    if (setTargetAtStartOrOnShoot == WantToSetTargetAtStartOrOnShoot.AtStart)
                    {
                        animation_component.Play(animations_name[1]);
                    }
                    else if (setTargetAtStartOrOnShoot == WantToSetTargetAtStartOrOnShoot.OnShoot && GameConstants.isShootFire)
                    {
                        animation_component.Play(animations_name[1]);
                    }
                }
                else if (animalAnimationState == AnimalAnimationState.Run)
                {

                    if (setTargetAtStartOrOnShoot == WantToSetTargetAtStartOrOnShoot.AtStart)
                    {
                        animation_component.Play(animations_name[2]);
                    }
                    else if (setTargetAtStartOrOnShoot == WantToSetTargetAtStartOrOnShoot.OnShoot && GameConstants.isShootFire)
                    {

                        animation_component.Play(animations_name[2]);
                    }

                }
                else
                {
                    Debug.Log("Else Cond");
                }
                break;




            default:
                break;

        }
    }

    public void DeathOrAlive(bool dead_or_alive)
    {
     
        if (!dead_or_alive)
        {
            Debug.Log("Get Hit " + animations_name[3]);
            // CompleteOthers makes the hit clip wait until the clip already playing has finished.
            animation_component.PlayQueued(animations_name[3], QueueMode.CompleteOthers);
        }
        else
        {
            Debug.Log("Dead Anim Is playing "+ animations_name[4]);
            // The flag is static, so it stops playAnimation for every AnimalAI in the scene, not
            // only for this one.
            GameConstants.animaldead = true;
            animalDeadMethod();
            gameManger.UpdateCount();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!GameConstants.animaldead)
        {
            playAnimation();

        }
    }
    void animalDeadMethod()
    {
        animation_component.Play(animations_name[4]);
        GameConstants.animaldead = true;

        if (animal_navMeshAgent)
        {
            animal_navMeshAgent.enabled = false;
        }
        // The two-second delay gives the death clip time to play before the object is hidden.
        Invoke("callLevelEnd", 2f);
    }


    void callLevelEnd()
    {
        transform.gameObject.SetActive(false);
        Debug.Log("Going to call Set Active False");
    }

    T GetRandomEnum<T>()
    {
        System.Array values = System.Enum.GetValues(typeof(T));
        return (T)values.GetValue(UnityEngine.Random.Range(0, values.Length));
    }


    /// <summary>
    /// On a miss, the animal is counted as missed and hidden, and hiding it also ends its Update
    /// calls.
    /// </summary>
    private void OnCollisionEnter(Collision col)
    {
       
        Debug.Log(col.gameObject.name);
        if (col.gameObject.tag == "missedPoint")
        {
            gameManger.animalMissedCounter();
            transform.gameObject.SetActive(false);

        }


   
    }




}
