/*
 * Walks a mask along the root's NavMeshAgent toward target, paced by the player, and settles it
 * there on arrival. RandomPos runs every 2 s and picks a local bob point for Update to ease
 * toward. Update turns the parent looker toward the player and sets the agent speed from canGo and
 * forceGo, which it recomputes at its end, so they apply the next frame.
 */
using UnityEngine;

public class SpookyMask : MonoBehaviour
{
    Transform player;

    public Transform target;
    public AudioSource[] sounds;
    float speed = 1f;
    bool atTarget;
    public GameObject whiteout;
    bool canGo;
    float size = 0.25f;
    Transform looker;
    NavMeshAgent agent;
    bool forceGo;
    CharacterController playerController;
    Vector3 oldPos;
    Vector3 newPos;
    // Use this for initialization
    void Start()
    {

        player = Camera.main.transform.parent;
        playerController = player.GetComponent<CharacterController>();   
        looker = transform.parent;
        agent = transform.root.GetComponent<NavMeshAgent>();
        oldPos = transform.localPosition;
        InvokeRepeating("RandomPos", 0f, 2f);
        agent.enabled = true;
        agent.SetDestination(target.position);
    }

    void Update()
    {



        if (!atTarget)
        {
            Vector3 toTarget = (transform.position) - target.position;
            // 2.25 is 1.5 squared. On arrival the agent stops, one whiteout spawns, the bob radius
            // doubles and the volume halves.
            if (toTarget.sqrMagnitude <= 2.25f)
            {
                agent.enabled = false;
                atTarget = true;
                Instantiate(whiteout);
                size = 0.5f;
                GetComponent<AudioSource>().volume = GetComponent<AudioSource>().volume / 2f;
            }
        }

        transform.localPosition = Vector3.Lerp(transform.localPosition, newPos, 0.8f * Time.deltaTime);
        if (!atTarget)
        {

            // Removing only the height difference aims the looker at a point level with itself, so
            // it turns without tilting.
            Vector3 verticalOffset = (player.position - looker.position);
			verticalOffset.x = verticalOffset.z = 0f;
            looker.LookAt(player.position - verticalOffset);

            // With canGo, speed eases toward 2 plus the player's speed, so a player moving 4
            // units/s pulls it toward 6. With forceGo alone it is 3, and with neither it is 0.
            if (canGo || forceGo)
            {
                agent.SetDestination(target.position);
                if (forceGo)
                {

                    speed = 3f;
                }
                if (canGo)
                {
                    speed = 2f;
                }
                if (canGo)
                {
                    agent.speed = Mathf.Lerp(agent.speed, speed + playerController.velocity.magnitude, 1f * Time.deltaTime);
                }

                if (forceGo && !canGo)
                {
                    agent.speed = speed;
                }
            }
            else
            {
                agent.speed = 0f;
            }
        }

        if (atTarget)
        {
            // After arrival the root is pinned just above target each frame.
            agent.transform.position = target.position + new Vector3(0.1f, 1.5f, 0f);
            looker.transform.localPosition = new Vector3(0f, 0.125f, 0f);
            Vector3 verticalOffset = (player.position - looker.position);
			verticalOffset.x = verticalOffset.z = 0f;
            looker.LookAt(player.position - verticalOffset);
        }



        // 36 and 400 are 6 and 20 squared.
        if ((transform.position - player.position).sqrMagnitude < 36f)
        {
            canGo = true;
        }
        else
        {
            canGo = false;
        }


        if ((player.position - target.position).sqrMagnitude < 400f)
        {
            forceGo = true;
        }
        else
        {
            forceGo = false;
        }
    }

    void RandomPos()
    {
        newPos = oldPos + Random.insideUnitSphere * size;
    }
}
