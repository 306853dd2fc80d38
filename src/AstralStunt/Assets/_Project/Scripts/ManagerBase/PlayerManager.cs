/*
 * Holds the one Player built when the manager initialises, which loads its saved driver and
 * vehicle data, and exposes it statically. PlayManager calls InitializePlayMode when a session
 * starts, SetToTransform for each run and EndPlayMode when the session ends.
 */
using UnityEngine;

/// <summary>
/// Manages the lifetime of the player, including vehicle and driver
/// </summary>
public class PlayerManager : Manager<PlayerManager>
{
    private Player m_player;

    //interface

    public static Player player { get { return Instance.m_player; } }

    public static void InitializePlayMode()
    {
        player.CreateOrUpdateInstance(true);
        player.Show();
    }
    public static void EndPlayMode()
    {
        // A changed player is rebuilt without a ragdoll; an unchanged one is only reset.
        player.CreateOrUpdateInstance(false);
    }

    public static void SetToTransform(Transform target)
    {
        // Throws instead of moving anything when no player instance exists yet.
        if (player != null && player.playerTransform != null)
        {
            player.playerTransform.position = target.position;
            player.playerTransform.rotation = target.rotation;

            player.locomotion.Run();
        }
        else
        {
            throw new System.NullReferenceException("Player.SetToTransform failed, player probably not instantiated (no transform found)!");
        }
    }

    //MANAGER INTERFACE ------------------------------------------
    protected override void Initialize()
    {
        m_player = new Player();
    }
    //--------------------------------------------------------------

}
