/*
 * Hands out pre-placed objects from an Inspector array by activating the first inactive one, so
 * any inactive object counts as free. The pool never grows.
 */
using UnityEngine;

public class ObjectPool : MonoBehaviour
{
    [SerializeField]
    private GameObject[] gameObjects;

    public void Pooling()
    {
        for (int a = 0; a < gameObjects.Length; a++)
        {
            // Does nothing when every object is already active.
            if (!gameObjects[a].active)
            {
                gameObjects[a].SetActive(true);
                return;
            }
        }
    }

    public GameObject GetPooling()
    {
        for (int a = 0; a < gameObjects.Length; a++)
        {
            if (!gameObjects[a].active)
            {
                gameObjects[a].SetActive(true);
                return gameObjects[a];
            }
        }
        // Reached only when every object in the array is active.
        Debug.LogError("OBJECT POOL NOT RETURN");
        return null;
    }

    public T GetPooling<T>() where T : class
    {
        for (int a = 0; a < gameObjects.Length; a++)
        {
            if (!gameObjects[a].active)
            {
                gameObjects[a].SetActive(true);
                return gameObjects[a].GetComponent<T>();
            }
        }
        Debug.LogError("OBJECT POOL NOT RETURN");
        return null;
    }
}
