using System.Collections.Generic;
using UnityEngine;

public class Player
{
    private Transform m_transform;
    private ILocomotion m_locomotion;
    private Transform m_ragdollTransform;
    private int m_activeVehicle;
    private int m_playerID;

    /// <summary>
    /// True at the start, so the first call that includes the ragdoll builds one.
    /// </summary>
    private bool m_ragdollDirty = true;

    public Player()
    {
        DriverParameter_LoadOrCreateDefault();
        VehicleParameter_LoadOrCreateDefault();
    }

    // Referenced by CameraController target system to get access to velocity (to align camera with non physical objects)
    public static int PlayerRigidbodyInstanceID { get; private set; }

    /// <summary>
    /// All driver-related data.
    /// </summary>
    public DriverParameter driverParams { get; private set; }

    /// <summary>
    /// All vehicle-related data. May be many (depends on savefile, though single access and save is enforced by game at the moment).
    /// </summary>
    public List<VehicleParameter> vehicleParams { get; private set; }

    /// <summary>
    /// Returns current vehicle's parameters (have a look at "Parts")
    /// </summary>
    public VehicleParameter activeVehicleParams { get { return vehicleParams[m_activeVehicle]; } }

    /// <summary>
    /// The current locomotion logic (player specific). May be swapped + its parameters will remain untouched.
    /// </summary>
    public ILocomotion locomotion { get { return m_locomotion; } }

    /// <summary>
    /// The transform representing the current player.
    /// </summary>
    public Transform playerTransform { get { return m_transform; } }

    /// <summary>
    /// The transform representing the current player's ragdoll.
    /// </summary>
    public Transform ragDollTransform { get { return m_ragdollTransform; } }

    /// <summary>
    /// Returns true if anything got modified.
    /// </summary>
    public bool isDirty { get { return (activeVehicleParams.isDirty || driverParams.isDirty); } }

    /// <summary>
    /// Create instance of current vehicle with locomotion logic.
    /// </summary>
    public void CreateOrUpdateInstance(bool includeRagdoll)
    {
        // Rebuilds only when the driver or the active vehicle changed. Otherwise the existing
        // instance is only reset. m_locomotion is assigned only in this branch, so the Reset below
        // needs a rebuild to have happened on this call or an earlier one.
        if (isDirty)
        {
            // CleanPlayerInstance destroys the ragdoll too, so it has to be rebuilt.
            m_ragdollDirty = true;
            CleanPlayerInstance();
            CreatePlayerInstance();
            driverParams.ClearDirtyFlag();
            activeVehicleParams.ClearDirtyFlag();

            //save all changed parameter
            SaveManager.Driver.Save(driverParams);
            SaveManager.Vehicle.Save(activeVehicleParams);

            //get rigidbody instance id 
            PlayerRigidbodyInstanceID = m_locomotion.GetRigidbodyInstanceID;

            EventManager.TriggerEvent(EventCollection.PlayerInstanceUpdated);
        }

        // EndPlayMode passes false, so a rebuild there leaves the ragdoll for the next play
        // session to create.
        if (m_ragdollDirty && includeRagdoll)
        {
            CreateRagdollInstance();
        }

        m_locomotion.Reset();
    }

    /// <summary>
    /// Activates the vehicle and keeps the ragdoll inactive. Hide deactivates both.
    /// </summary>
    public void Show()
    {
        if (playerTransform != null)
        {
            playerTransform.gameObject.SetActive(true);
        }

        if (m_ragdollTransform != null)
        {
            m_ragdollTransform.gameObject.SetActive(false);
        }
    }
    public void Hide()
    {
        if (playerTransform != null)
        {
            playerTransform.gameObject.SetActive(false);
        }

        if (m_ragdollTransform != null)
        {
            m_ragdollTransform.gameObject.SetActive(false);
        }
    }

    private void CreatePlayerInstance()
    {
        GameObject vehicle = Factory.Player(m_playerID);

        m_transform = vehicle.transform;
        // The player prefab must carry an ILocomotion component. Otherwise later locomotion calls
        // fail.
        m_locomotion = vehicle.GetComponent<ILocomotion>();
    }

    private void CreateRagdollInstance()
    {
        GameObject ragdoll = Factory.Ragdoll(m_playerID);
        m_ragdollTransform = ragdoll.transform;
        m_ragdollDirty = false;
    }

    private void CleanPlayerInstance()
    {
        if (m_locomotion != null)
        {
            m_locomotion.Unload();
        }

        if (m_transform != null)
        {
            GameObject.Destroy(m_transform.gameObject);
        }

        if (m_ragdollTransform != null)
        {
            GameObject.Destroy(m_ragdollTransform.gameObject);
        }
    }

    private void DriverParameter_LoadOrCreateDefault()
    {
        // When no save exists, defaults are used. They are dirty, so they get saved on the next
        // CreateOrUpdateInstance.
        driverParams = SaveManager.Driver.Load();

        if (driverParams == null)
        {
            driverParams = new DriverParameter(true);
        }
    }

    private void VehicleParameter_LoadOrCreateDefault()
    {
        vehicleParams = new List<VehicleParameter>();

        //load all saved vehicles
        int index = 0;
        // Reads indices 0, 1, 2 and so on until the first missing or invalid one. Valid vehicles
        // at 0 and 2 with an invalid one at 1 load only index 0.
        while (true)
        {
            var param = SaveManager.Vehicle.Load(index);
            if (param != null && param.ConfigurationValid)
            {
                vehicleParams.Add(param);
            }
            else
            {
                break;
            }

            index++;
        }

        //always provide at least 1 vehicle
        if (vehicleParams.Count < 1)
        {
            // A new vehicle in slot 0 with default parts.
            vehicleParams.Add(new VehicleParameter(0));
        }
    }
}
