/*
 * Base component for pooled objects that records its starting scale in Awake, restores that scale
 * whenever it is reused or released, and switches the GameObject on or off. Each time a scene
 * loads, the object calls ReturnToPool, which adds it to the assigned Pool or destroys it when no
 * pool is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class PooledObject : MonoBehaviour
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private ObjectPool pool;
    private Vector3 originalScale = Vector3.one;

    private void Awake()
    {
        SceneManager.sceneLoaded += OnLoaded;
        originalScale = transform.localScale;
    }

    private void OnLoaded(Scene scene, LoadSceneMode mode)
    {
        ReturnToPool();
    }

    private void OnDestroy()
    {
        // Removes the subscription to the static sceneLoaded event so that later scene loads do
        // not call into a destroyed object.
        SceneManager.sceneLoaded -= OnLoaded;
    }

    [System.NonSerialized]
    private ObjectPool m_pool;

    public T GetPooledInstance<T>(CanvasType canvas) where T : PooledObject
    {
        if (!m_pool)
        {
            // Finds the pool once and caches it in m_pool, a field separate from the one behind
            // Pool.
            m_pool = ObjectPool.GetPool(this);
        }
        return (T)(object)m_pool.GetObject(canvas);
    }

    public virtual void ResetObject()
    {
        transform.localScale = this.originalScale;
        this.gameObject.SetActive(true);
    }

    public virtual void OnObjectCreated()
    {
        transform.localScale = this.originalScale;
        this.gameObject.SetActive(true);
    }

    public virtual void ReleaseObject()
    {
        transform.localScale = this.originalScale;
        this.gameObject.SetActive(false);
    }

    public virtual void OnObjectReleaseToPool()
    {
        transform.localScale = this.originalScale;
        this.gameObject.SetActive(false);
    }

    public void ReturnToPool()
    {
        if (Pool)
        {
            Pool.AddObject(this);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }


    public void ReleaseFromPool()
    {
        if (Pool)
        {
            Pool.AddObject(this);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public ObjectPool Pool
    {
        get { return pool; }
        set { pool = value; }
    }

}
