/*
 * Static entry points that build one shared Factory the first time any of them is called, then
 * hand the request to its PlayerFactory or TrackFactory. Each delegate calls Initialize before
 * using the instance, so they can be used in any order.
 */
using Factorys;

/// <summary>
/// Implementation of the Factory Pattern
/// </summary>
public class Factory
{
    private static Factory s_instance;
    private PlayerFactory playerFactory;
    private TrackFactory trackFactory;

    private Factory()
    {
        playerFactory = new PlayerFactory();
        trackFactory = new TrackFactory();
    }

    //-------------------------------------------------------------------------

    public static PlayerFactory.CreateFunc Player = ( int playerID ) =>
    {
        Initialize();
        return s_instance.playerFactory.GetPlayer( playerID );
    };

    public static PlayerFactory.CreateFunc Ragdoll = ( int playerID ) =>
    {
        Initialize();
        return s_instance.playerFactory.GetRagdoll( playerID );
    };

    public static TrackFactory.CreateFunc Track = ( tp ) =>
    {
        Initialize();
        return s_instance.trackFactory.GetTrack( tp );
    };

    //-------------------------------------------------------------------------

    private static void Initialize()
    {
        // Lazy creation: the first call builds both sub-factories and every later call reuses
        // them.
        if( s_instance == null )
        {
            s_instance = new Factory();
        }
    }
}
