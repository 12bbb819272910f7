/*
 * Keeps a set of prefab instances parented under the pool, lending them out with Get and taking
 * them back with Put instead of creating and destroying objects. Each instance gets a PoolBinding
 * pointing back to this pool, so it can return itself and so Put can ignore objects from other
 * pools. Get picks a random inactive entity, and when none remain it creates an extra one with a
 * warning. SetPrefab swaps the prefab and rebuilds the whole pool, recalling and destroying every
 * existing instance first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public abstract class ObjectPool<TEntity> : MonoBehaviour, IObjectPool where TEntity : MonoBehaviour
{
    // the entity prefab to replicate as a pool
    public TEntity prefab;

    // how many entities to make the pool
    public int poolSize;

    // how many active entities
    public int activeCount { get { return activeEntities.Count; } }

    private List<TEntity> activeEntities = new List<TEntity>();
    private List<TEntity> inactiveEntities = new List<TEntity>();
    private Action<TEntity> buildCallback;

    public void ReturnAll()
    {
        // ToList makes a copy, so we can put back actives while iterating.
        foreach (var entity in activeEntities.ToList())
        {
            Put(entity);
        }
    }

    protected void Awake()
    {
        // A pool whose prefab is unset at Awake stays empty until SetPrefab supplies one.
        if (prefab != null)
            CreatePool();
    }

    public void ForEach(Action<TEntity> callback)
    {
        foreach (var entity in inactiveEntities)
            callback(entity);

        foreach (var entity in activeEntities)
            callback(entity);
    }

    private TEntity CreateEntity()
    {
        var entity = (TEntity)Instantiate(prefab);
        entity.transform.SetParent(transform);
        var binding = entity.gameObject.AddComponent<PoolBinding>();
        binding.pool = this;
        binding.prefab = prefab.gameObject;
        entity.gameObject.SetActive(false);
        // The build callback runs on every instance, including extras created by Get when the pool
        // runs dry.
        if (buildCallback != null)
            buildCallback(entity);
        return entity;
    }

    private void RebuildPool()
    {
        // Returning actives first means the destroy loop below reaches every instance, not only
        // the idle ones.
        ReturnAll();

        // destroy old ones
        foreach (var entity in inactiveEntities)
        {
            Destroy(entity.gameObject);
        }

        inactiveEntities.Clear();
        CreatePool();
    }

    // create a pool of instances
    private void CreatePool()
    {
        // reset collections
        activeEntities = new List<TEntity>();
        inactiveEntities = new List<TEntity>();

        for (int i = 0; i < poolSize; i++)
        {
            var entity = CreateEntity();
            inactiveEntities.Add(entity);
        }
    }

    public void Put(TEntity entity)
    {
        var binding = entity.GetComponent<PoolBinding>();
        // Entities bound to a different pool are left untouched.
        if (binding.pool != this)
            return;

        entity.gameObject.BroadcastMessage("OnPoolPut", SendMessageOptions.DontRequireReceiver);
        entity.gameObject.SetActive(false);
        entity.transform.parent = transform;

        // The Contains checks make putting an already idle entity a no-op on the lists, so it is
        // never listed twice.
        if (activeEntities.Contains(entity))
            activeEntities.Remove(entity);

        if (!inactiveEntities.Contains(entity))
            inactiveEntities.Add(entity);
    }


    public TEntity Get()
    {
        TEntity entity = null;

        if (inactiveEntities.Count == 0)
        {
            Debug.LogWarning("Not enough instance in pool " + name);
            entity = CreateEntity();
        }
        else
        {
            if (entity == null)
                entity = inactiveEntities[UnityEngine.Random.Range(0, inactiveEntities.Count)];

            inactiveEntities.Remove(entity);
        }

        activeEntities.Add(entity);

        // Handed-out entities are detached to the scene root so they move independently of the
        // pool.
        entity.transform.parent = null;
        entity.gameObject.SetActive(true);
        entity.gameObject.BroadcastMessage("OnPoolGet", SendMessageOptions.DontRequireReceiver);

        return entity;
    }

    public void Put(PoolBinding poolEntity)
    {
        Put(poolEntity.gameObject.GetComponent<TEntity>());
    }

    public void SetPrefab(TEntity newPrefab, System.Action<TEntity> buildCallback = null)
    {
        this.buildCallback = buildCallback;
        prefab = newPrefab;
        RebuildPool();
    }
}
