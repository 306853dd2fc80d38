using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// ScreenBase is a base class for all screens within the game.
/// Screens are managed by UIManager
/// </summary>
public abstract class ScreenBase : MonoBehaviour
{
    /// <summary>
    /// Registry of every created screen. Lookups match the exact runtime type, so a subclass of T
    /// is not found by T.
    /// </summary>
    private static List<ScreenBase> m_createdScreens;

    /// <summary>
    /// Cleared at the start of Hide and checked by the delayed deactivation, so showing again
    /// during the transition keeps the screen visible.
    /// </summary>
    protected bool isActive { get; private set; }

    [SerializeField] protected GameObject m_defaultSelection;

    /// <summary>
    /// callback for all screen initialization
    /// </summary>
    protected abstract void Initialize();

    /// <summary>
    /// callback for all screen visibility to the player
    /// use this to bind events
    /// </summary>
    protected abstract void OnShow();

    /// <summary>
    /// callback for all screen transitions
    /// use this to unbind events
    /// </summary>
    /// <returns>how long does your transition take?</returns>
    protected abstract float OnHide();

    /// <summary>
    /// creates a new screen from class type T
    /// </summary>
    public static T CreateOrShow<T>(bool onTop) where T : ScreenBase
    {
        ScreenBase screen = null;

        if (m_createdScreens != null)
        {
            screen = m_createdScreens.Find(s => s.GetType().Equals(typeof (T)));
        }

        if (screen != null)
        {
            // screen is not active? show it again!
            screen.gameObject.SetActive(true);
        }
        else
        {
            screen = Create<T>(onTop);
        }
        
        // OnShow runs for both new and reused screens, while Initialize runs only once per
        // instance.
        screen.OnShow();

        if (screen.m_defaultSelection != null)
        {
            EventSystem.current.SetSelectedGameObject(screen.m_defaultSelection);
        }

        // Set after OnShow, so code inside OnShow still sees the previous value.
        screen.isActive = true;

        return (T)screen;
    }

    private static T Create<T>(bool onTop = false) where T : ScreenBase
    {
        var go = Resources.Load<GameObject>(GetPath(typeof(T)));
        if (go == null)
        {
            Debug.LogException(new System.NullReferenceException(typeof(T).Name + " could not be created, not found in Resources. Check path in [ResourceCollection.UI.Screens] and asset."));
        }
        go = Instantiate(go);

        var tr = go.transform;
        tr.SetParent(UIManager.MainCanvas.transform, false);
        // A new screen first goes last, drawn above everything. Without onTop it then moves back
        // past each directly preceding screen. With children [Bg, A, B, new], where A and B are
        // screens, it ends at index 1, just above Bg.
        tr.SetAsLastSibling();

        if (!onTop)
        {
            int childIndex = tr.GetSiblingIndex();
            Transform prevTrans = null;
            for (; childIndex > 0; childIndex--)
            {
                prevTrans = tr.parent.GetChild(childIndex - 1);
                if (prevTrans.GetComponent<ScreenBase>() == null)
                    break;
                else
                    go.transform.SetSiblingIndex(childIndex - 1);
            }
        }

        var newScreen = go.GetComponent<T>();
        if (newScreen == null)
        {
            throw new System.NullReferenceException("Could not load " + typeof(T).Name + ", it needs a ScreenBase-derived-script attached!");
        }
        newScreen.Initialize();

        if (m_createdScreens == null)
            m_createdScreens = new List<ScreenBase>();

        m_createdScreens.Add(newScreen);

        return newScreen;
    }

    private static string GetPath(System.Type type)
    {
        var holder = typeof(ResourceCollection.UI.Screens);
        // Each screen class needs a public static property with the class's exact name on
        // ResourceCollection.UI.Screens, returning its Resources path.
        var prop = holder.GetProperty(type.Name, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
        if (prop == null)
        {
            Debug.LogException(new System.ArgumentException("Could not find entry for " + type.Name + " asset in ResourceCollection.UI.Screens"));
        }
        return (string)prop.GetValue(null, null);
    }

    /// <summary>
    /// hides a screen class of type T
    /// </summary>
    public static void Hide<T>() where T : ScreenBase
    {
        if (m_createdScreens != null)
        {
            var hideScreen = m_createdScreens.Find(s => s.GetType().Equals(typeof (T)));
            if (hideScreen != null)
            {
                hideScreen.isActive = false;
                // The returned transition time is the delay before the object is deactivated.
                var transTime = hideScreen.OnHide();
                // unless it was shown again meanwhile
                GameTime.CallDelayed(() => { if (!hideScreen.isActive) hideScreen.gameObject.SetActive(false); }, transTime);
            }
        }
        else
        {
            // Only a missing registry warns. If the registry exists but holds no T, nothing
            // happens.
            Debug.LogWarning(typeof(T).Name + " could not be hidden, because it has not yet been created or already destroyed");
        }
    }

    /// <summary>
    /// destroys any number of unactive or active screens from class type T
    /// </summary>
    public static void Destroy<T>() where T : ScreenBase
    {
        if (m_createdScreens != null)
        {
            // Removes and destroys every screen of exact type T at once, without calling OnHide or
            // waiting for a transition.
            var destroyableScreens = m_createdScreens.FindAll(s => s.GetType().Equals(typeof(T)));
            if (destroyableScreens.Count > 0)
            {
                for (int i = 0; i < destroyableScreens.Count; i++)
                {
                    destroyableScreens[i].isActive = false;
                    m_createdScreens.Remove(destroyableScreens[i]);
                    Destroy(destroyableScreens[i].gameObject);
                }
                return;
            }
        }
        
        Debug.LogWarning(typeof(T).Name + " could not be removed, because it has not yet been created or already destroyed");
    }
}
