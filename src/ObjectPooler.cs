/*
 * Keeps a fixed set of inactive prefab copies for each tag and hands them out in rotation. Start
 * builds one queue per configured pool and looks up the scene's SpawnManager. SpawnFromPool takes
 * the oldest copy, places it, passes its transform to SpawnManager.createAI and puts it back at
 * the tail of the queue. Pools never grow, so once every copy is out, the oldest active one is
 * moved and reused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectPooler : MonoBehaviour
{
    public static ObjectPooler Instance;

    public List<Pool> pools;
    public Dictionary<string, Queue<GameObject>> poolDictionary;

    //Scripts
    SpawnManager smScript;


    [System.Serializable]
    public class Pool
    {
        public string tag;
        public GameObject prefab;
        public int size;
    }
    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        poolDictionary = new Dictionary<string, Queue<GameObject>>();

        foreach (Pool pool in pools)
        {
            Queue<GameObject> objectPool = new Queue<GameObject>();

            for(int i = 0; i < pool.size; i++)
            {
                GameObject obje = Instantiate(pool.prefab);
                obje.SetActive(false);
                objectPool.Enqueue(obje);
            }
            // Dictionary.Add throws if two pools share a tag.
            poolDictionary.Add(pool.tag, objectPool);
        }

        GameObject globjSpawnManager = GameObject.Find("SpawnManager");
        smScript = globjSpawnManager.GetComponent<SpawnManager>();
    }

    /// <summary>
    /// poolDictionary is built in Start, so any call made before this component's Start has run
    /// finds it null.
    /// </summary>
    public GameObject SpawnFromPool(string tag, Vector3 position, Quaternion rotation)
    {
        if(!poolDictionary.ContainsKey(tag))
        {
            Debug.LogWarning("pool with tag" + tag + "doesnt exits");
            return null;
        }
        // Throws if the pool was configured with size 0. With size 3 holding A, B and C,
        // successive calls return A, B, C, then A again.
        GameObject objectToSpawn = poolDictionary[tag].Dequeue();
        objectToSpawn.SetActive(true);
        objectToSpawn.transform.position = position;
        objectToSpawn.transform.rotation = rotation;

        smScript.createAI(objectToSpawn.transform);

        poolDictionary[tag].Enqueue(objectToSpawn);
        return objectToSpawn;
    }
}
