/*
 * Every spawnInterval seconds, spawns a random prefab at a random spawn point and counts it in
 * contador. conduccion calls DecrementCounter on player contact to subtract five and destroy
 * zombie-tagged objects at random. The WaitForSeconds loop halts while timeScale is 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class spawnInfinite : MonoBehaviour
{

    public GameObject[] prefabsToSpawn;
    public Transform[] spawnLocations; 
    public float spawnInterval = 4f; 
    public int contador = 0; 

    void Start()
    {
        StartCoroutine(SpawnObjects());
    }

    IEnumerator SpawnObjects()
    {
        while (true)
        {
            yield return new WaitForSeconds(spawnInterval);

            GameObject prefabToSpawn = prefabsToSpawn[Random.Range(0, prefabsToSpawn.Length)];
            Transform spawnLocation = spawnLocations[Random.Range(0, spawnLocations.Length)];

            Instantiate(prefabToSpawn, spawnLocation.position, Quaternion.identity);
            contador++; 
            Debug.Log("Contador: " + contador); 
        }
    }


    public void DecrementCounter()
        {
            contador -= 5;

            // For example, contador 8 drops to 3 and three objects are destroyed; at 4 it drops to
            // -1 and the loop does not run.
            int destroyCount = Mathf.Min(5, contador);

            for (int i = 0; i < destroyCount; i++)
            {
                DestroyRandomObject();
            }
        }

        void DestroyRandomObject()
        {
            GameObject[] objects = GameObject.FindGameObjectsWithTag("zombie"); 

            if (objects.Length > 0)
            {
                int randomIndex = Random.Range(0, objects.Length);
                Destroy(objects[randomIndex]);
            }
        }
}
