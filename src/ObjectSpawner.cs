/*
 * Spawns num_inst random prefabs from Objects at random points within plus or minus x_lim and
 * y_lim, and retags each with GivenTag. A coroutine keeps CanSpawn cleared during each batch and
 * the Cadence wait, so Update starts a new batch only after that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectSpawner : MonoBehaviour
{
    public float x_lim = 6.66f;
    public float y_lim = 5f;
    public int num_inst = 5;
    private int rand;
    private GameObject obj;
    public string GivenTag = "ObjetoNoDestructible";
    public float Cadence = 1f;
    private bool CanSpawn = true;
    public bool ContinousSpawning;

    public GameObject[] Objects;



    // Update is called once per frame
    void Update()
    {
        if (CanSpawn)
        {

            StartCoroutine(SpawnShit());
        }

        if (!ContinousSpawning)
        {
            // The first batch is already spawned, because the loop runs before the coroutine's
            // first yield. Disabling only stops further batches.
            enabled = false;
        }

        
    }

    IEnumerator SpawnShit()
    {
        CanSpawn = false;
        for (int i = 0; i < num_inst; i++)
        {
            float x = Random.Range(-x_lim, x_lim);
            float y = Random.Range(-y_lim, y_lim);
            rand = Random.Range(0, Objects.Length);
            obj = Objects[rand];
            


            GameObject newObject = Instantiate(obj, new Vector2(x, y), Quaternion.identity);
            newObject.tag = GivenTag;
        }

        yield return new WaitForSeconds(Cadence);
        CanSpawn = true;
    }
}
