using UnityEngine;

/// <summary>
/// Handles creation of main ui canvas (as prefab), meta ui screens can be instantiated from resources via ScreenBase.CreateOrShow
/// </summary>
public class UIManager : Manager<UIManager>
{
    private Canvas m_mainCanvas;

    public static Canvas MainCanvas { get { return Instance.m_mainCanvas; } }

    protected override void Initialize()
    {
        // The master UI prefab is instantiated once. MainCanvas is the first Canvas on it or its
        // children.
        GameObject masterUI = Resources.Load<GameObject>(ResourceCollection.UI.Base.MasterUI);

        if (masterUI == null)
        {
            Debug.LogException(new System.NullReferenceException("Master UI could not be created, not found in Resources. Check path in [ResourceCollection.UI.Base] and asset."));
        }

        masterUI = Instantiate(masterUI);
        m_mainCanvas = masterUI.GetComponentInChildren<Canvas>();
    }
}
