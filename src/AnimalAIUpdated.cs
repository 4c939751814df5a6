/*
 * Moves an animal between random NavMesh waypoints and handles its hits and death. Each frame
 * Update passes the current animalAnimationState to Randomization. Walk and Run replay their clip
 * and pick a new waypoint once the agent is within one unit of its goal; Idle and None do nothing.
 * DeathOrAlive plays the hit clip, or on death hides the first child, switches the state to None
 * so movement stops, disables the agent and reports the kill. Entering a missedPoint trigger
 * reports an escaped prisoner and hides the object.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;

public class AnimalAIUpdated : MonoBehaviour
{
    public Transform[] animalTargetForNevMesh;
    NavMeshAgent animal_navMeshAgent;
    public string[] animations_name;

    /// <summary>
    /// Holds the waypoint most recently chosen as the destination.
    /// </summary>
    public Transform t;

    public enum AnimalAnimationState
    {
        Idle,
        Walk,
        Run,
        None
    };

    public AnimalAnimationState animalAnimationState = AnimalAnimationState.Idle;
    Animation animation_component;

    public GameManager gameManger;
    int waypointIndex;


    // Use this for initialization
    void Start()
    {
        animation_component = GetComponent<Animation>();
        animal_navMeshAgent = GetComponent<NavMeshAgent>();

        gameManger = GameObject.Find("LevelManager").transform.GetComponent<GameManager>();

    }

    // Update is called once per frame
    void Update()
    {
        Randomization(animalAnimationState);

    }

    void Randomization(AnimalAnimationState animalAnimationState)
    {
        switch (animalAnimationState)
        {
            case AnimalAnimationState.Idle:
                break;
            case AnimalAnimationState.Walk:
                {
                    animation_component.Play(animations_name[1]);
                    RandomWaypoints();

                }
                break;

            case AnimalAnimationState.Run:
                {
                    animation_component.Play("Running");
                    RandomWaypoints();

                }
                break;
            default:
                break;
        }
    }

    T GetRandomEnum<T>()
    {
        System.Array values = System.Enum.GetValues(typeof(T));
        return (T)values.GetValue(UnityEngine.Random.Range(0, values.Length));
    }

    void RandomWaypoints()
    {


        // This check runs every frame while walking or running, so a new destination is set only
        // when the agent is close to its current one.
        if (animal_navMeshAgent.remainingDistance < 1)
        {
            // Any waypoint can be picked, including the one just reached; with three waypoints the
            // index is 0, 1 or 2.
            waypointIndex = Random.Range(0, animalTargetForNevMesh.Length);
            animal_navMeshAgent.SetDestination(animalTargetForNevMesh[waypointIndex].transform.position);
            t = animalTargetForNevMesh[waypointIndex].transform;

        }

    }


    private void OnTriggerEnter(Collider other)
    {
        print(other.gameObject.tag);
        if (other.gameObject.tag == "missedPoint")
        {


            gameManger.PrisonMissedtoSHoot();
            gameObject.SetActive(false);


        }

    }
    public void DeathOrAlive(bool dead_or_alive)
    {
        if (!dead_or_alive)
        {
            Debug.Log("Get Hit "+ animations_name[3]);
            animation_component.Play(animations_name[3]);
        }
        else
        {
            animalDeadMethod();
            gameManger.UpdateCount();


        }

    }

    public void animalDeadMethod()
    {
        transform.GetChild(0).gameObject.SetActive(false);
        GameConstants.animaldead = true;
        // None matches no case in Randomization, so no later clip or waypoint change overrides the
        // death clip.
        animalAnimationState = AnimalAnimationState.None;

        animation_component.Play("Death");

        if (animal_navMeshAgent)
        {
            animal_navMeshAgent.enabled = false;
        }

    }

    void callLevelEnd()
    {
        transform.gameObject.SetActive(false);
    }
}
