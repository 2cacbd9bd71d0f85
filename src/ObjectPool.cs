using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ObjectPool : MonoBehaviour
{
    /// <summary>
    /// Prefab that is cloned when the free list is empty; only GetPool assigns it, and only on a
    /// newly created pool.
    /// </summary>
    private PooledObject seedObject;
    /// <summary>
    /// Free list used as a stack: AddObject pushes to the end and GetObject pops from the end, so
    /// removal needs no shifting.
    /// </summary>
    private List<PooledObject> objects = new List<PooledObject>();
    /// <summary>
    /// Awake fills this with one canvas for each of BelowUI and AboveUI; GetObject indexes it
    /// directly, so any other CanvasType would throw.
    /// </summary>
    private Dictionary<CanvasType, Canvas> canvases = new Dictionary<CanvasType, Canvas>();
    private static readonly Vector2 ResolutionInPixels = new Vector2(800f, 600f);

    /// <summary>
    /// In the editor, an existing object named "&lt;prefab&gt; Pool" that has an ObjectPool is
    /// reused and keeps its own seed; otherwise a new pool is created that survives scene loads.
    /// </summary>
    public static ObjectPool GetPool(PooledObject prefab)
    {
        ObjectPool pool;

        if (Application.isEditor)
        {
            GameObject seedObject = GameObject.Find(prefab.name + " Pool");
            if (seedObject)
            {
                pool = seedObject.GetComponent<ObjectPool>();
                if (pool)
                {
                    return pool;
                }
            }
        }

        GameObject obj = new GameObject(prefab.name + " Pool");
        DontDestroyOnLoad(obj);
        // AddComponent runs Awake at once, so the canvases exist before the seed is assigned.
        pool = obj.AddComponent<ObjectPool>();
        pool.seedObject = prefab;
        return pool;
    }

    public PooledObject GetObject(CanvasType canvasType)
    {
        PooledObject pooledObject;
        int lastIndex = objects.Count - 1;
        if (lastIndex >= 0)
        {
            pooledObject = objects[lastIndex];
            objects.RemoveAt(lastIndex);
        }
        else
        {
            pooledObject = Instantiate(seedObject);
            // Clones are first placed under the pool and given this pool as their Pool before
            // being moved to a canvas.
            pooledObject.transform.SetParent(transform, false);
            pooledObject.Pool = this;
        }

        // Passing false keeps the object's local layout values, and SetAsLastSibling draws it
        // above earlier siblings on that canvas.
        pooledObject.transform.SetParent(canvases[canvasType].transform, false);
        pooledObject.transform.SetAsLastSibling();
        pooledObject.ResetObject();
        return pooledObject;
    }

    private void Awake()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;

        AddCanvasComponents();
    }

    /// <summary>
    /// A scene load can replace Camera.main, so canvases that lost their camera are given the new
    /// one.
    /// </summary>
    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        SetCameraToTheCanvases();
    }

    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    private void AddCanvasComponents()
    {
        Canvas canvasUnderGameUI = CreateNewCanvas();
        // Orders of -1 and 1 put these canvases below and above canvases left at the default order
        // 0.
        canvasUnderGameUI.sortingOrder = -1;
        canvasUnderGameUI.name = "BelowUI Canvas Pool";
        canvases.Add(CanvasType.BelowUI, canvasUnderGameUI);

        Canvas canvasOverGameUI = CreateNewCanvas();
        canvasOverGameUI.sortingOrder = 1;
        canvasOverGameUI.name = "AboveUI Canvas Pool";
        canvases.Add(CanvasType.AboveUI, canvasOverGameUI);

        SetCameraToTheCanvases();

        foreach (KeyValuePair<CanvasType, Canvas> canvasPair in canvases)
        {
            CanvasScaler canvasScaler = canvasPair.Value.gameObject.AddComponent<CanvasScaler>();
            canvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            canvasScaler.referenceResolution = ResolutionInPixels;
            // Expand never shrinks the canvas below 800x600; at 1600x900 the scale is min(2, 1.5)
            // = 1.5.
            canvasScaler.screenMatchMode = CanvasScaler.ScreenMatchMode.Expand;
        }
    }

    private Canvas CreateNewCanvas()
    {
        Canvas newCanvas = new GameObject().AddComponent<Canvas>();
        newCanvas.renderMode = RenderMode.ScreenSpaceOverlay;
        newCanvas.renderMode = RenderMode.ScreenSpaceOverlay;
        newCanvas.transform.SetParent(transform);
        return newCanvas;
    }

    private void SetCameraToTheCanvases()
    {
        foreach (KeyValuePair<CanvasType, Canvas> canvasPair in canvases)
        {
            // Unity's bool check skips destroyed canvases, and canvases that still have a camera
            // keep it.
            if (!canvasPair.Value)
            {
                continue;
            }

            if (canvasPair.Value.worldCamera)
            {
                continue;
            }

            canvasPair.Value.worldCamera = Camera.main;
        }
    }

    public void AddObject(PooledObject poolableObject)
    {
        // Passing false stops the tweens on this object without completing them.
        poolableObject.DOKill(false);
        poolableObject.gameObject.SetActive(false);
        objects.Add(poolableObject);
    }
}
