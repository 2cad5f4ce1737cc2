/*
 * Spawns ground pieces from an object pool and retires old ones. objectSpawn places the next piece
 * 20 units from the given piece in one of four directions. It picks the direction and a base shape
 * (1 to 8) from tables keyed on the previous direction and shape, then one of six pooled variants
 * of that shape, addressed by a numeric tag. Registered pieces wait in a queue; once three or more
 * are queued, DequeueObject resets the oldest, plays its end animation and deactivates it when the
 * clip ends. createAI places an AI prefab near a ground position, offset by the last spawned
 * variant. Start must run before objectSpawn, because it fetches the pooler and sets the previous
 * direction and shape to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnManager : MonoBehaviour
{
    /// <summary>
    /// Null until Start assigns ObjectPooler.Instance.
    /// </summary>
    private ObjectPooler objectPooler;
    /// <summary>
    /// Direction code of the next piece: 1 is +z, 2 is +x, 3 is -x, 4 is -z, as applied when
    /// nextPos is computed; 1 and 4 are opposites, as are 2 and 3.
    /// </summary>
    private int randomPos;
    private Vector3 nextPos;
    /// <summary>
    /// Direction and base shape of the previous spawn; both start at 1 in Start and select the rows
    /// used by objectSpawn.
    /// </summary>
    private int lastrandomPos;
    private int lastrandomObj;
    /// <summary>
    /// Pieces registered through EnqueueObject, oldest first; DequeueObject retires from the front.
    /// </summary>
    private Queue<GameObject> twoQueue;
    /// <summary>
    /// Holds the base shape 1 to 8 while it is being chosen, then the pooled variant 1 to 48;
    /// createAI switches on the variant, and the field is 0 until the first objectSpawn.
    /// </summary>
    private int randomObj;
    /// <summary>
    /// Scratch list replaced on every PickRandom call, so the list built in Start is discarded on
    /// the first pick.
    /// </summary>
    private List<int> randomNum;
    public GameObject aiPrefab;
    public GameObject skullPrefab;
    private int randomAInum;
    private int randomSkullnum;
    /// <summary>
    /// When true, createAI spawns on every call instead of on its one-in-seven roll; nothing in
    /// this class sets it back to false.
    /// </summary>
    public bool ateSkull;
    /// <summary>
    /// Name of the object tagged Player, read once in Start; createAI never spawns while it equals
    /// Cop.
    /// </summary>
    private string playerName;

    void Start()
    {
        objectPooler = ObjectPooler.Instance;
        lastrandomPos = 1;
        lastrandomObj = 1;
        twoQueue = new Queue<GameObject>();
        randomNum = new List<int>(new int[] { 1, 2, 3, 4, 5, 6, 7, 8 });
        ateSkull = false;
        playerName = GameObject.FindWithTag("Player").gameObject.name;
    }

    /// <summary>
    /// Returns one of the given values with equal chance, because Random.Range with int bounds
    /// excludes the upper bound; as a side effect it overwrites randomNum with the candidates.
    /// </summary>
    private int PickRandom(params int[] candidates)
    {
        randomNum = new List<int>(candidates);
        return randomNum[Random.Range(0, randomNum.Count)];
    }

    public void objectSpawn(GameObject gameObject)
    {
        randomPos = Random.Range(1, 5);

        // the next piece never goes back towards the previous one
        if (lastrandomPos == 1) randomPos = PickRandom(1, 2, 3);
        // Each row drops only the opposite direction; for example, after 2 (+x) the choice is 1, 2
        // or 4, never 3 (-x).
        if (lastrandomPos == 2) randomPos = PickRandom(1, 2, 4);
        if (lastrandomPos == 3) randomPos = PickRandom(1, 3, 4);
        if (lastrandomPos == 4) randomPos = PickRandom(2, 3, 4);

        // The allowed next shapes depend on both the previous base shape and the direction just
        // chosen.
        if (lastrandomObj == 1)
        {
            if (randomPos == 1) randomObj = PickRandom(1, 2, 4, 5, 6);
            if (randomPos == 2) randomObj = PickRandom(1, 2, 4, 5, 6);
            if (randomPos == 3) randomObj = PickRandom(1, 2, 3, 4, 5, 7, 8);
            if (randomPos == 4) randomObj = PickRandom(1, 2, 3, 4, 6, 7, 8);
        }
        if (lastrandomObj == 2)
        {
            if (randomPos == 1) randomObj = PickRandom(1, 2, 3, 5, 7);
            if (randomPos == 2) randomObj = PickRandom(1, 2, 3, 4, 5, 6, 8);
            if (randomPos == 3) randomObj = PickRandom(1, 2, 3, 5, 7);
            if (randomPos == 4) randomObj = PickRandom(1, 2, 3, 4, 6, 7, 8);
        }
        if (lastrandomObj == 3)
        {
            if (randomPos == 1) randomObj = PickRandom(1, 2, 3, 4, 5, 6, 7);
            if (randomPos == 2) randomObj = PickRandom(1, 2, 3, 4, 5, 6, 8);
            if (randomPos == 3) randomObj = PickRandom(2, 3, 4, 7, 8);
            if (randomPos == 4) randomObj = PickRandom(2, 3, 4, 7, 8);
        }
        if (lastrandomObj == 4)
        {
            if (randomPos == 1) randomObj = PickRandom(1, 2, 3, 4, 5, 6, 7);
            if (randomPos == 2) randomObj = PickRandom(1, 3, 4, 6, 8);
            if (randomPos == 3) randomObj = PickRandom(1, 2, 3, 4, 5, 7, 8);
            if (randomPos == 4) randomObj = PickRandom(1, 3, 4, 6, 8);
        }
        if (lastrandomObj == 5)
        {
            // After shape 5, direction 1 is replaced by a fixed direction and shape, keyed on the
            // previous direction; for example, last direction 3 gives direction 4 with shape 1.
            // The else-ifs keep the rewritten direction from being matched again below.
            if (randomPos == 1)
            {
                if (lastrandomPos == 1) { randomPos = 2; randomObj = 2; }
                if (lastrandomPos == 2) { randomPos = 2; randomObj = 5; }
                if (lastrandomPos == 3) { randomPos = 4; randomObj = 1; }
                if (lastrandomPos == 4) { randomPos = 2; randomObj = 5; }
            }
            else if (randomPos == 2) randomObj = PickRandom(1, 2, 4, 5, 6);
            else if (randomPos == 3) randomObj = PickRandom(1, 2, 3, 5, 7);
            else if (randomPos == 4) randomObj = PickRandom(1, 2, 3, 4, 6, 7, 8);
        }
        if (lastrandomObj == 6)
        {
            if (randomPos == 1) randomObj = PickRandom(1, 2, 3, 4, 5, 6);
            // The same kind of rewrite for direction 2 after shape 6; it only yields directions 1
            // or 3, so the plain if for 4 below cannot match them.
            if (randomPos == 2)
            {
                if (lastrandomPos == 1) { randomPos = 3; randomObj = 1; }
                if (lastrandomPos == 2) { randomPos = 1; randomObj = 4; }
                if (lastrandomPos == 3) { randomPos = 1; randomObj = 4; }
                if (lastrandomPos == 4) { randomPos = 3; randomObj = 4; }
            }
            else if (randomPos == 3) randomObj = PickRandom(1, 2, 3, 4, 5, 7, 8);
            if (randomPos == 4) randomObj = PickRandom(1, 3, 4, 6, 8);
        }
        if (lastrandomObj == 7)
        {
            if (randomPos == 1) randomObj = PickRandom(1, 2, 3, 5, 7);
            if (randomPos == 2) randomObj = PickRandom(1, 2, 3, 4, 5, 6, 8);
            if (randomPos == 3)
            {
                if (lastrandomPos == 1) { randomPos = 2; randomObj = 3; }
                if (lastrandomPos == 2) { randomPos = 1; randomObj = 3; }
                if (lastrandomPos == 3) { randomPos = 4; randomObj = 2; }
                if (lastrandomPos == 4) { randomPos = 4; randomObj = 7; }
            }
            else if (randomPos == 4) randomObj = PickRandom(2, 3, 4, 7, 8);
        }
        if (lastrandomObj == 8)
        {
            if (randomPos == 1) randomObj = PickRandom(1, 2, 3, 4, 5, 6, 7);
            if (randomPos == 2) randomObj = PickRandom(1, 3, 4, 6, 8);
            if (randomPos == 3) randomObj = PickRandom(2, 3, 4, 7, 8);
            // This rewrite comes last in its block, so the checks for 1 to 3 above have already
            // run and do not see the new direction.
            if (randomPos == 4)
            {
                if (lastrandomPos == 1) { randomPos = 2; randomObj = 3; }
                if (lastrandomPos == 2) { randomPos = 1; randomObj = 1; }
                if (lastrandomPos == 3) { randomPos = 1; randomObj = 1; }
                if (lastrandomPos == 4) { randomPos = 3; randomObj = 4; }
            }
        }

        // The new piece sits 20 units from the given piece along one axis, with y kept; for
        // example, from (0, 0, 40) direction 3 gives (-20, 0, 40).
        Vector3 position = gameObject.transform.position;
        if (randomPos == 1) nextPos = new Vector3(position.x, position.y, position.z + 20f);
        if (randomPos == 2) nextPos = new Vector3(position.x + 20f, position.y, position.z);
        if (randomPos == 3) nextPos = new Vector3(position.x - 20f, position.y, position.z);
        if (randomPos == 4) nextPos = new Vector3(position.x, position.y, position.z - 20f);

        // Recorded before the variant step, so the next call's tables see a base shape 1 to 8 and
        // not a variant number.
        lastrandomPos = randomPos;
        lastrandomObj = randomObj;

        // each piece shape has several visual variants in the pool
        if (randomObj == 1) randomObj = PickRandom(1, 9, 10, 11, 12, 13);
        if (randomObj == 2) randomObj = PickRandom(2, 14, 15, 16, 17, 18);
        if (randomObj == 3) randomObj = PickRandom(3, 19, 20, 21, 22, 23);
        if (randomObj == 4) randomObj = PickRandom(4, 24, 25, 26, 27, 28);
        if (randomObj == 5) randomObj = PickRandom(5, 29, 30, 31, 32, 33);
        if (randomObj == 6) randomObj = PickRandom(6, 34, 35, 36, 37, 38);
        if (randomObj == 7) randomObj = PickRandom(7, 39, 40, 41, 42, 43);
        if (randomObj == 8) randomObj = PickRandom(8, 44, 45, 46, 47, 48);

        // The pool tag is the variant number as text, for example "21"; the rotation is always
        // identity.
        objectPooler.SpawnFromPool(randomObj.ToString(), nextPos, Quaternion.identity);
    }

    public void EnqueueObject(GameObject obj)
    {
        twoQueue.Enqueue(obj);
    }

    public void DequeueObject()
    {
        // A piece is retired only when three or more are queued, so at least two stay queued
        // afterwards.
        if (twoQueue.Count >= 3)
        {
            GameObject dequeued = twoQueue.Dequeue();
            // The piece leaves the queue and is reset at once, but it stays active until its end
            // clip finishes in waitSec.
            dequeued.GetComponent<GroundSpawn>().resetCount();
            StartCoroutine(waitSec(dequeued));
        }
    }

    IEnumerator waitSec(GameObject dqObject)
    {
        dqObject.GetComponent<GroundSpawn>().endAnimation();
        // WaitForSeconds uses scaled time, so this wait does not advance while Time.timeScale is
        // 0.
        yield return new WaitForSeconds(dqObject.GetComponent<GroundSpawn>().passClip().length);
        dqObject.SetActive(false);
    }

    public void createAI(Transform groundPos)
    {
        // Random.Range(1, 8) yields 1 to 7, so matching 2 is a one-in-seven chance.
        randomAInum = Random.Range(1, 8);
        if (randomAInum == 2 || ateSkull)
        {
            if (playerName != "Cop")
            {
                Vector3 position = groundPos.position;
                // The offset comes from the last spawned variant and not from groundPos itself.
                // Shapes 1, 4 and 6 and their variants go to x-5, z-5; shapes 2, 3, 5 and 7 go to
                // x+5, z-5; shape 8 goes to x-5, z+5. The height is always 2.
                switch (randomObj)
                {
                    case 1:
                    case 4:
                    case 6:
                    case 9:
                    case 10:
                    case 11:
                    case 12:
                    case 13:
                    case 24:
                    case 25:
                    case 26:
                    case 27:
                    case 28:
                    case 34:
                    case 35:
                    case 36:
                    case 37:
                    case 38:
                        Instantiate(aiPrefab, new Vector3(position.x - 5f, 2f, position.z - 5f), aiPrefab.transform.rotation);
                        break;
                    case 2:
                    case 3:
                    case 5:
                    case 7:
                    case 14:
                    case 15:
                    case 16:
                    case 17:
                    case 18:
                    case 19:
                    case 20:
                    case 21:
                    case 22:
                    case 23:
                    case 29:
                    case 30:
                    case 31:
                    case 32:
                    case 33:
                    case 39:
                    case 40:
                    case 41:
                    case 42:
                    case 43:
                        Instantiate(aiPrefab, new Vector3(position.x + 5f, 2f, position.z - 5f), aiPrefab.transform.rotation);
                        break;
                    case 8:
                    case 44:
                    case 45:
                    case 46:
                    case 47:
                    case 48:
                        Instantiate(aiPrefab, new Vector3(position.x - 5f, 2f, position.z + 5f), aiPrefab.transform.rotation);
                        break;
                    default:
                        // Reached when randomObj is still 0, that is, when createAI runs before
                        // any objectSpawn.
                        Debug.LogError("switch error" + randomObj);
                        break;
                }
            }
        }
    }
}
