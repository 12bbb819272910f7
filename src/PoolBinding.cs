/*
 * Marks a pooled instance with its pool so it can return itself.
 */
using UnityEngine;


public class PoolBinding : MonoBehaviour
{
    public IObjectPool pool;
    public GameObject prefab;

    public void Return()
    {
        pool.Put(this);
    }

    void Start()
    {

    }
}
